/*
 * Caches player settings and counters from PlayerPrefs in static fields: the sound and music
 * switches, a sale deadline, a sale purchase count and a consecutive daily bonus streak. init
 * loads everything once, guarded by a flag, and most getters and setters call it first. The
 * setters then write each new value straight back to PlayerPrefs. The bonus methods compare whole
 * days between Platform.GetServerTime and the stored bonus time, and give up when the server time
 * is -1.
 */
using System;
using UnityEngine;

public class DoodlePreferences
{
	#region Property
	/**
	 * Time related
	 */
	public const long DAY = TimeSpan.TicksPerDay;
	/// <summary>
	/// Seconds per day (86400), used to turn second counts into day numbers.
	/// </summary>
	private const long XDAY = TimeSpan.TicksPerDay / TimeSpan.TicksPerSecond;
	
	/**
	 * Private variable
	 */
	private static bool initiliazed = false;
	public static bool isFirstOpen;
	private static long timeOnSale;
	private static int OnSaleBuyCount;
	private static int bonusCount;
	private static string bonusTime;
	public static bool BuyGold = true;
	public static bool isSoundOn = true;
	public static bool isMusicOn = true;
	#endregion


	#region get value from disk 
	
	public static long GetTimeOnSaleLeft()
	{
		// Seconds left until the sale deadline; this goes negative once the deadline has passed.
		return (timeOnSale - System.DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
	}
	
	/**
	 * Get data from disk;
	 */
	public static void init ()
	{
		if (initiliazed) {
			return;
		}
		initiliazed = true;
		
		// A missing key reads as 1, so the first run starts a two-day sale window and then clears
		// the flag.
		isFirstOpen = PlayerPrefs.GetInt("firstOpen", 1) == 1 ? true : false;
		if (isFirstOpen) {
			timeOnSale = System.DateTime.Now.Ticks + DAY * 2;
			PlayerPrefs.SetString("timeOnSale", timeOnSale.ToString());
			PlayerPrefs.SetInt("firstOpen", 0);
		} else {
			try {
				// A missing or unparsable stored value throws here, and the deadline then restarts
				// two days from now.
				timeOnSale = long.Parse(PlayerPrefs.GetString("timeOnSale"));
			} catch (Exception) {
				timeOnSale = System.DateTime.Now.Ticks + DAY * 2;
				PlayerPrefs.SetString("timeOnSale", timeOnSale.ToString());
			}
		}
		
		//Because if it is the first time to play the game, 
		//We have not done a network connection, the Platform.GetServerTime() will return -1,
		//if -1, the bonus count will be -1 for calculate convenience.
		bonusCount = PlayerPrefs.GetInt("BonusCount", -1);
		bonusTime = PlayerPrefs.GetString("BonusTime", "" + 0);
		
		OnSaleBuyCount = PlayerPrefs.GetInt("OnSaleBuyCount", 0);
		
		isSoundOn = (PlayerPrefs.GetInt("SoundOn", 1) == 1);
		isMusicOn = (PlayerPrefs.GetInt("MusicOn", 1) == 1);
	}

	public static int GetOnSaleBuyCount()
	{
		if (!initiliazed) {
			init();
		}	
		return OnSaleBuyCount;
	}

	public static bool GetMusicOn()
	{
		if (!initiliazed) {
			init();
		}	
		return isMusicOn;
	}
	
	public static bool GetSoundOn()
	{
		if (!initiliazed) {
			init();
		}
		return isSoundOn;
	}
	#endregion
	
	
	#region Save value to disk
	
	public static void SetMusicOn(bool on)
	{
		if (!initiliazed) {
			init();
		}
		isMusicOn = on;
		PlayerPrefs.SetInt("MusicOn", on ? 1 : 0);
	}
	
	public static void SetSoundOn(bool on)
	{
		if (!initiliazed) {
			init();
		}
		isSoundOn = on;
		PlayerPrefs.SetInt("SoundOn", on ? 1 : 0);
	}
	
	public static void SetOnSaleBuyCount(int count)
	{
		if (!initiliazed) {
			init();
		}
		OnSaleBuyCount = count;
		PlayerPrefs.SetInt("OnSaleBuyCount", OnSaleBuyCount);
	}

	public static int GetBonusCountAlreadyGot()
	{
		return bonusCount;
	}

	/**
	 * Get Client Time.
	 */
	private static long GetLocalTime()
	{
		return System.DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
	}

	public static int GetBonusCount()
	{
		if (!initiliazed) {
			init();
		}
		
		long ServerTime = Platform.GetServerTime();
		if (ServerTime == -1) {
			return -1;
		}
		
		long BonusTime = 0;
		if (!long.TryParse(bonusTime, out BonusTime)) {
			BonusTime = ServerTime;
		}
		
		// Difference in whole day numbers, with both values treated as seconds; for example,
		// ServerTime 259200 and BonusTime 86400 give 3 - 1 = 2.
		long gap = ServerTime / XDAY - BonusTime / XDAY;
		
		// With bonusCount 2: a gap of 3 returns 3, the next streak step, which wraps from 6 back
		// to 0. A gap above 3, or no prior claim, gives 0. A gap under 3 returns -1.
		if (bonusCount == -1 || gap > bonusCount + 1) {
			return 0;
		} else if (gap == bonusCount + 1) {
			return (bonusCount + 1) % 7;
		} else if (gap < bonusCount + 1) {
			return -1;
		} else {
			return bonusCount;
		}
	}
	
	public static void SetBonusCountGet()
	{	
		long ServerTime = Platform.GetServerTime();
		
		if (ServerTime == -1) {
			return;
		}
		long BonusTime = 0;
		if (!long.TryParse(bonusTime, out BonusTime)) {
			BonusTime = ServerTime;
		}
		
		long gap = ServerTime / XDAY - BonusTime / XDAY;
		
		// Uses the same day arithmetic as GetBonusCount. A first or lapsed claim restarts the
		// streak at 0 from today, and the next-day case extends it by one; other gaps leave the
		// stored values alone.
		if (bonusCount == -1 || gap > bonusCount + 1) {
			bonusCount = 0;
			bonusTime = ServerTime.ToString();
			PlayerPrefs.SetInt("BonusCount", bonusCount);
			PlayerPrefs.SetString("BonusTime", bonusTime);
		} else if (gap == bonusCount + 1) {
			bonusCount++;
			bonusTime = BonusTime.ToString();
			PlayerPrefs.SetString("BonusTime", bonusTime);
			PlayerPrefs.SetInt("BonusCount", bonusCount);
		}
	}
	
	public static void SaveCoins(int coins)
	{
		if (!initiliazed) {
			init();
		}
		PlayerPrefs.SetInt("Coins", coins);
	}
	#endregion
}
