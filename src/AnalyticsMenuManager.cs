/*
 * Sends a Flurry event when a main-menu button is clicked. Awake adds one click listener per
 * button, and each listener logs a fixed event name with a single parameter whose key and value
 * are that same name. Close shop, play, more apps and rate are wired without checks. Crosspromo,
 * YouTube and the three mode buttons are wired only when assigned. All wiring shares one try
 * block, so a failure there stops the rest and is reported as an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Analytics;

public class AnalyticsMenuManager : MonoBehaviour
{
    #region Variables

    [Header("Buttons")]
    public Button PlayGameMM;
    public Button RateGameMM;
    public Button MoreAppsMM;
    public Button CrossPromoMM;
    public Button YoutubeMM;
    public Button MissionsModeMM;
    public Button FreePlayModeMM;
    public Button MultiplayerModeMM;
    public Button FreeCoins;
    public Button FreeMoney;
    public Button CloseShopMM;

    #endregion

    #region Methods

    void Awake()
    {
        // Wiring in Awake puts these listeners in place before any Start code that might click or
        // add to the same buttons.
        SetButtonsAnalytics();
    }

    private void SetButtonsAnalytics()
    {
        try
        {

            #region Buttons Events

            // These first four buttons must be assigned: a null one throws, the catch below logs
            // it, and every listener after it stays unwired.
            CloseShopMM.onClick.AddListener(() =>
            {
                MonoSingleton<Flurry>.Instance.LogEvent("Close Shop",
                    new Dictionary<string, string>() { { "Close Shop", "Close Shop" } });
            });

            PlayGameMM.onClick.AddListener(() =>
            {
                MonoSingleton<Flurry>.Instance.LogEvent("Tap Play Game MM",
                    new Dictionary<string, string>() { { "Tap Play Game MM", "Tap Play Game MM" } });
            });

            MoreAppsMM.onClick.AddListener(() =>
            {
                MonoSingleton<Flurry>.Instance.LogEvent("Tap More Games MM",
                    new Dictionary<string, string>() { { "Tap More Games MM", "Tap More Games MM" } });
            });

            RateGameMM.onClick.AddListener(() =>
            {
                MonoSingleton<Flurry>.Instance.LogEvent("Tap Rate App MM",
                    new Dictionary<string, string>() { { "Tap Rate App MM", "Tap Rate App MM" } });
            });

            // The optional buttons depend on the menu layout, so a missing one just drops its
            // event.
            if (CrossPromoMM != null)
            {
                CrossPromoMM.onClick.AddListener(() =>
                {
                    MonoSingleton<Flurry>.Instance.LogEvent("Tap Crosspromo MM",
                        new Dictionary<string, string>() { { "Tap Crosspromo MM", "Tap Crosspromo MM" } });
                });
            }

            if (YoutubeMM != null)
            {
                YoutubeMM.onClick.AddListener(() =>
                {
                    MonoSingleton<Flurry>.Instance.LogEvent("Tap YouTube MM",
                        new Dictionary<string, string>() { { "Tap YouTube MM", "Tap YouTube MM" } });
                });
            }

            if (MissionsModeMM != null)
            {
                MissionsModeMM.onClick.AddListener(() =>
                {
                    // The three mode events use a "Start Mode" name, so each click counts as a
                    // mode start, not a plain tap.
                    MonoSingleton<Flurry>.Instance.LogEvent("Start Mode Missions",
                        new Dictionary<string, string>() { { "Start Mode Missions", "Start Mode Missions" } });
                });
            }

            if (FreePlayModeMM != null)
            {
                FreePlayModeMM.onClick.AddListener(() =>
                {
                    MonoSingleton<Flurry>.Instance.LogEvent("Start Mode Free play",
                        new Dictionary<string, string>() { { "Start Mode Free play", "Start Mode Free play" } });
                });
            }

            if (MultiplayerModeMM != null)
            {
                MultiplayerModeMM.onClick.AddListener(() =>
                {
                    MonoSingleton<Flurry>.Instance.LogEvent("Start Mode Multiplayer",
                        new Dictionary<string, string>() { { "Start Mode Multiplayer", "Start Mode Multiplayer" } });
                });
            }

            #endregion

        }
        catch (Exception ex)
        {
            // Logging as an error rather than a plain message makes a broken menu setup stand out
            // in the console.
            Debug.LogError(ex.ToString());
        }
    }

    #endregion
}
