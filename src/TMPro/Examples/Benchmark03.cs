/*
 * Benchmark spawner: in Start it creates NumberOfNPC objects at the origin, each showing a yellow
 * "@" at size 96. It uses TextMeshPro components when SpawnType is 0 and the legacy TextMesh with
 * TheFont otherwise.
 */
using UnityEngine;
using UnityEngine.UI;


namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        /// <summary>
        /// Any value other than 0 takes the TextMesh branch.
        /// </summary>
        public int SpawnType = 0; //0 = TMP, 1 = TM
        public int NumberOfNPC = 12;
        public Font TheFont;


        void Awake()
        {


        }


        // Start is called before the first frame update
        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMeshPro textMeshPro = go.AddComponent<TextMeshPro>();

                    textMeshPro.alignment = TextAlignmentOptions.Center;
                    textMeshPro.fontSize = 96;
                    textMeshPro.text = "@";
                    // Opaque yellow: full red and green, no blue.
                    textMeshPro.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh textMesh = go.AddComponent<TextMesh>();

                    // The TextMesh renderer needs the font's material to draw its glyphs, so
                    // TheFont must be assigned for this branch.
                    textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textMesh.font = TheFont;
                    textMesh.anchor = TextAnchor.MiddleCenter;
                    textMesh.fontSize = 96;
                    textMesh.color = new Color32(255, 255, 0, 255);
                    textMesh.text = "@";
                }
            }
        }
    }
}
