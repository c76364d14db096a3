/*
 * Sends a Flurry event when certain in-game buttons are clicked. Awake wires one click listener
 * per assigned button, and each listener logs a fixed event name. Each event carries a single
 * parameter whose key and value are both that same name. All wiring runs inside one try block, so
 * an error stops the remaining wiring but never escapes Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Analytics;

public class AnalyticsGameManager : MonoBehaviour
{
    #region variables

    [Header("Buttons")]
    public Button ShopOpenButton;
    public Button ShopCloseButton;
    public Button ReplayPM;
    public Button ReplayGO;
    public Button CrosspromoPM;
    public Button YoutubePM;
    public Button RessurectionForReward;

    #endregion

    #region Methods

    void Awake()
    {
        // Wiring in Awake puts these listeners ahead of any added later in Start.
        SetButtonAnalytics();
    }

    private void SetButtonAnalytics()
    {
        try
        {
            #region Buttons Events


            // The shop, crosspromo and YouTube buttons are optional, so a null field just skips
            // that event.
            if (ShopOpenButton != null)
            {
                ShopOpenButton.onClick.AddListener(() =>
                {
                    MonoSingleton<Flurry>.Instance.LogEvent("Shop",
                        new Dictionary<string, string>() { { "Shop", "Shop" } });
                });
            }

            if (ShopCloseButton != null)
            {
                ShopCloseButton.onClick.AddListener(() =>
                {
                    MonoSingleton<Flurry>.Instance.LogEvent("Close Shop",
                        new Dictionary<string, string>() { { "Close Shop", "Close Shop" } });
                });
            }

            if (CrosspromoPM != null)
            {
                CrosspromoPM.onClick.AddListener(() =>
                {
                    MonoSingleton<Flurry>.Instance.LogEvent("Tap Crosspromo PW",
                        new Dictionary<string, string>() { { "Tap Crosspromo PW", "Tap Crosspromo PW" } });
                });
            }

            if (YoutubePM != null)
            {
                YoutubePM.onClick.AddListener(() =>
                {
                    MonoSingleton<Flurry>.Instance.LogEvent("Tap YouTube PW",
                        new Dictionary<string, string>() { { "Tap YouTube PW", "Tap YouTube PW" } });
                });
            }

            // ReplayPM and ReplayGO are not null-checked: if one is unassigned, the exception
            // jumps to the catch, and any listener after it is never added.
            ReplayPM.onClick.AddListener(() =>
            {
                MonoSingleton<Flurry>.Instance.LogEvent("Tap Replay PW",
                    new Dictionary<string, string>() { { "Tap Replay PW", "Tap Replay PW" } });
            });

            ReplayGO.onClick.AddListener(() =>
            {
                MonoSingleton<Flurry>.Instance.LogEvent("Tap Replay GO",
                    new Dictionary<string, string>() { { "Tap Replay GO", "Tap Replay GO" } });
            });

            #endregion

        }
        catch (Exception ex)
        {
            // The error is only logged, so the scene keeps running with the listeners added so
            // far.
            Debug.Log(ex.ToString());
        }
    }

    #endregion

}
