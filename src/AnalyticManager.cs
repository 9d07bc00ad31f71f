/*
 * Turns game events into AppMetrica reports. Each public method sends one fixed event name, and
 * the methods that carry details first pack them into a Hashtable of named parameters. A single
 * persistent instance does the reporting, and callers reach it through Instance, most of them
 * after checking that it exists.
 */
using System.Collections;
using UnityEngine;

public class AnalyticManager : MonoBehaviour
{
    public static AnalyticManager Instance;

    /// <summary>
    /// The first instance survives scene loads, and a duplicate created by a later scene destroys
    /// itself, so events go through one object.
    /// </summary>
    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
            Destroy(gameObject);
    }

    public void PromoClick()
    {
        AppMetrica.Instance.ReportEvent("PromoClick");
    }

    public void PromoClose()
    {
        AppMetrica.Instance.ReportEvent("PromoClose");
    }

    public void SettingsShown()
    {
        AppMetrica.Instance.ReportEvent("Settings shown");
    }

    public void CasesPanelOpened()
    {
        AppMetrica.Instance.ReportEvent("Cases panel opened");
    }

    public void LevelClicked(string levelName)
    {
        Hashtable eventParameters = new Hashtable();
        eventParameters.Add("Level name", levelName);
        AppMetrica.Instance.ReportEvent("Level clicked", eventParameters);
    }

    /// <summary>
    /// Both outcomes are reported under the same event name, and the Success parameter tells them
    /// apart.
    /// </summary>
    public void BuyItem(string itemName, bool success)
    {
        Hashtable eventParameters = new Hashtable();
        eventParameters.Add("Item name", itemName);
        eventParameters.Add("Success", success);
        AppMetrica.Instance.ReportEvent("Shop item bought", eventParameters);
    }

    public void CaseOpened(string rewardType)
    {
        Hashtable eventParameters = new Hashtable();
        eventParameters.Add("Reward type", rewardType);
        AppMetrica.Instance.ReportEvent("Case opened", eventParameters);
    }

    /// <summary>
    /// The caller passes the round number, and GameManager sends it before advancing or resetting
    /// the round, so it names the round just played.
    /// </summary>
    public void RoundFinished(bool win, int roundNumber)
    {
        Hashtable eventParameters = new Hashtable();
        eventParameters.Add("Win", win);
        eventParameters.Add("Number", roundNumber);
        AppMetrica.Instance.ReportEvent("Round finished", eventParameters);
    }

    /// <summary>
    /// The enum value itself is stored as the Type parameter, and the event name carries the word
    /// Type, which keeps it apart from the plain reward events below.
    /// </summary>
    public void RewardPanelShown(RewardPanelTypes type)
    {
        Hashtable eventParameters = new Hashtable();
        eventParameters.Add("Type", type);
        AppMetrica.Instance.ReportEvent("Reward panel shown Type", eventParameters);
    }

    public void RewardTypeRequested(RewardPanelTypes type)
    {
        Hashtable eventParameters = new Hashtable();
        eventParameters.Add("Type", type);
        AppMetrica.Instance.ReportEvent("Reward requested Type", eventParameters);
    }

    public void RewardRequested()
    {
        AppMetrica.Instance.ReportEvent("Reward requested");
    }

    public void RewardShown()
    {
        AppMetrica.Instance.ReportEvent("Reward shown");
    }

    public void RewardedVideoFinishedCallback()
    {
        AppMetrica.Instance.ReportEvent("Reward video finished callback");
    }

    public void PlayerName(string playerName)
    {
        Hashtable eventParameters = new Hashtable();
        eventParameters.Add("Name", playerName);
        AppMetrica.Instance.ReportEvent("NameEntered", eventParameters);
    }
}
