/*
 * The daily reward. CheckIfWillShowReward is true when a reward is due: the last one was paid, or
 * the wait began, on an earlier calendar day. Initialize shows the piggy bank of DailyRewardPig;
 * when the player breaks it, PiggyBankBroke pays the coins and starts the wait for the next day.
 * The date is kept in PlayerPrefs in the shape of DateData, as "week_number,unixtime,day_of_year".
 */
using System;
using System.Globalization;
using UnityEngine;

public class DailyRewards : ZSingleton<DailyRewards>
{
    private const string m_datePref = "dailyRewardDate";

    [SerializeField]
    private DailyRewardPig m_piggyBank;
    [SerializeField]
    private int m_rewardCoins = 100;

    private bool m_wasOrthographic;

    public bool CheckIfWillShowReward()
    {
        if (!PlayerPrefs.HasKey(m_datePref))
        {
            // The first call starts the wait; the first reward is offered by ZRewardsMgr itself.
            SaveDate();
            return false;
        }

        DateData l_saved = LoadDate();
        DateTime l_savedDay = DateTimeOffset.FromUnixTimeSeconds(l_saved.unixtime).LocalDateTime.Date;
        return DateTime.Now.Date > l_savedDay;
    }

    public void Initialize()
    {
        // The pig's flip turns the camera to perspective; PiggyBankBroke puts it back.
        m_wasOrthographic = Camera.main.orthographic;
        m_piggyBank.Reset();
    }

    public void PiggyBankBroke()
    {
        SaveDate();
        ZSingleton<ZAnalytics>.Instance.SendDailyRewardReceived();
        RewardsCoinAnimation.Instance.SpawnCoinGroup(m_rewardCoins);
        Camera.main.orthographic = m_wasOrthographic;
    }

    private void SaveDate()
    {
        DateTime l_now = DateTime.Now;
        DateData l_date = new DateData();
        l_date.week_number = ISOWeek.GetWeekOfYear(l_now);
        l_date.unixtime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        l_date.day_of_year = l_now.DayOfYear;

        PlayerPrefs.SetString(m_datePref, l_date.week_number + "," + l_date.unixtime + "," + l_date.day_of_year);
    }

    private DateData LoadDate()
    {
        string[] l_parts = PlayerPrefs.GetString(m_datePref).Split(',');
        DateData l_date = new DateData();
        l_date.week_number = int.Parse(l_parts[0], CultureInfo.InvariantCulture);
        l_date.unixtime = int.Parse(l_parts[1], CultureInfo.InvariantCulture);
        l_date.day_of_year = int.Parse(l_parts[2], CultureInfo.InvariantCulture);
        return l_date;
    }
}
