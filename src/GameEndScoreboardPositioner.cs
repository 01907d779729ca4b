/*
 * Centres a row of scoreboard panels horizontally by shifting their parent left by the midpoint of
 * the panels' combined horizontal extent, and can undo that shift.
 */
using System.Collections.Generic;

using UnityEngine;

public class GameEndScoreboardPositioner : MonoBehaviour
{
    public RectTransform parent;
    public List<RectTransform> transforms;
    [ReadOnly]
    public float changingAmount;

    float maxX;
    float minX;
    float tempMaxX;
    float tempMinX;

    public void OnSetPosition()
    {
        // Each panel spans anchored x plus or minus half its width; e.g. panels at -100 (width
        // 100) and 300 (width 200) give minX -150, maxX 400 and changingAmount 125.
        maxX = transforms[0].anchoredPosition.x + (transforms[0].rect.width / 2);
        minX = transforms[0].anchoredPosition.x - (transforms[0].rect.width / 2);

        for (int i = 1; i < transforms.Count; i++)
        {
            tempMaxX = transforms[i].anchoredPosition.x + (transforms[i].rect.width / 2);
            if (maxX < tempMaxX)
            {
                maxX = tempMaxX;
            }
            tempMinX = transforms[i].anchoredPosition.x - (transforms[i].rect.width / 2);
            if (minX > tempMinX)
            {
                minX = tempMinX;
            }
        }
        changingAmount = (maxX + minX) / 2;

        parent.anchoredPosition -= new Vector2(changingAmount, 0);

    }
    /// <summary>
    /// Adds back the stored changingAmount, so the two calls must alternate; two OnSetPosition
    /// calls in a row shift the parent twice.
    /// </summary>
    public void OnPutOldPosition()
    {
        parent.anchoredPosition += new Vector2(changingAmount, 0);
    }
}
