using System;
using Core.Utils;

/// <summary>
/// The wheel's prizes over time: which prize runs, how long it has left and when the next free spin
/// comes. SpinTheWheelPopup saves the prize, its start time and the UTC day of year of the last spin.
/// </summary>
public class SpinWheelPrizeManager : MonoSingleton<SpinWheelPrizeManager>
{
    private const int SECONDS_PER_HOUR = 3600;

    /// <summary>
    /// NUM_OF when no prize runs.
    /// </summary>
    public SpinTheWheelPopup.Prize GetCurrentPrize()
    {
        return GetTimeRemaining() > 0 ? GetSavedPrize() : SpinTheWheelPopup.Prize.NUM_OF;
    }

    private SpinTheWheelPopup.Prize GetSavedPrize()
    {
        return (SpinTheWheelPopup.Prize)SaveDataManager.GetInt(BucketSpinWheel.ACTIVE_PRIZE, (int)SpinTheWheelPopup.Prize.NUM_OF);
    }

    /// <summary>
    /// Milliseconds left of the running prize; zero or less when none runs.
    /// </summary>
    public long GetTimeRemaining()
    {
        SpinTheWheelPopup.Prize prize = GetSavedPrize();
        if (prize == SpinTheWheelPopup.Prize.NUM_OF)
        {
            return 0;
        }
        return SaveDataManager.GetLong(BucketSpinWheel.PRIZE_START_TIME, 0) + GetPrizeTime(prize) - Date.GetEpochTimeMills();
    }

    /// <summary>
    /// The prize's length in milliseconds, from the settings.
    /// </summary>
    public long GetPrizeTime(SpinTheWheelPopup.Prize prize)
    {
        return FishGameSettingsManager.Instance.GetGameSettings().spinWheelSettings.prizes[(int)prize].duration * 1000L;
    }

    public ulong GetMultiplier()
    {
        switch (GetCurrentPrize())
        {
            case SpinTheWheelPopup.Prize.X2_MULTIPLIER:
                return 2;
            case SpinTheWheelPopup.Prize.X3_MULTIPLIER:
                return 3;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Milliseconds until the next free spin: until the next UTC midnight when today's spin is used,
    /// else zero.
    /// </summary>
    public long GetSpinTimeRemaining()
    {
        DateTime now = DateTime.UtcNow;
        if (SaveDataManager.GetInt(BucketSpinWheel.DAY_LAST_USED) != now.DayOfYear)
        {
            return 0;
        }
        return (long)(now.Date.AddDays(1) - now).TotalMilliseconds;
    }

    /// <summary>
    /// For example 900000 ms gives "15:00", and 3723000 ms "1:02:03".
    /// </summary>
    public string GetTimeRemainingString(long timeInMill)
    {
        TimeSpan time = TimeSpan.FromMilliseconds(Math.Max(0, timeInMill));
        if (time.TotalSeconds >= SECONDS_PER_HOUR)
        {
            return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }
        return string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
    }
}
