/*
 * Counts down the shop's cooldown on screen. The span is read from shopTimer on enable and on
 * OnShopPageRefresh. It is then lowered by one second each time a full second of frame time has
 * built up.
 */
using UnityEngine;
using TMPro;
using System;

public class ShopActiveTimer : MonoBehaviour
{
    public EventTimer shopTimer;
    public TextMeshProUGUI timerText;
    private TimeSpan oneSeconds;
    private TimeSpan timerSpan;
    private float oneSecTimer;

    private void OnEnable()
    {
        timerSpan = shopTimer.GetCooldownTimer();
        oneSeconds = new TimeSpan(0, 0, 1);
        oneSecTimer = 0f;
    }

    private void Update()
    {
        oneSecTimer += Time.deltaTime;
        if (oneSecTimer >= 1f)
        {
            oneSecTimer = 0f;
            UpdateTimer();
        }
    }

    public void OnShopPageRefresh()
    {
        timerSpan = shopTimer.GetCooldownTimer();
    }

    private void UpdateTimer()
    {
        timerSpan = timerSpan.Subtract(oneSeconds);
        // Fields are not zero-padded: 1 h 5 min 9 s shows as 1:5:9.
        timerText.text = timerSpan.Hours.ToString() + ":" + timerSpan.Minutes.ToString() + ":" + timerSpan.Seconds.ToString();
        if (timerSpan <= TimeSpan.Zero)
        {
            shopTimer.UpdateTimer();
        }
    }
}
