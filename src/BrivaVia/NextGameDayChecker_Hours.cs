/*
 * Splits each calendar day into game days of gameDayHours hours and tracks when the next one
 * starts, saved per GameObject name. IsNextGameDay reports whether now is past that moment. Once
 * it is, SetCheckAtNow moves the target to the end of the current game day.
 */
using System;
using UnityEngine;
namespace BrivaVia
{
    public class NextGameDayChecker_Hours : MonoBehaviour
    {
        public int gameDayHours = 8;
        DateTime nextGameDay;
        bool initialized;
        private void Initialize()
        {
            if (!this.initialized)
            {
                this.initialized = true;
                // The start of the current block is the default when nothing is saved, so a fresh
                // checker reports a new game day at once; Load then overrides it.
                this.nextGameDay = this.GetLatestGameDayStart();
                this.Load();
            }
        }
        public bool IsNextGameDay()
        {
            this.Initialize();
            return DateTime.Compare(DateTime.Now, this.nextGameDay) > 0;
        }
        public void SetCheckAtNow()
        {
            // Does nothing until the stored time has passed, so repeated calls within one game day
            // keep the same target.
            if (DateTime.Compare(DateTime.Now, this.nextGameDay) > 0)
            {
                this.nextGameDay = this.GetLatestGameDayStart().Add(new TimeSpan(this.gameDayHours, 0, 0));
                this.Save();
            }
        }

        private DateTime GetLatestGameDayStart()
        {
            if (24 % this.gameDayHours != 0)
            {
                Debug.LogWarning("GameDay length (" + this.gameDayHours + "h) is not whole fraction of a day(24h). Game days will not be calculated properly!");
            }
            DateTime now = DateTime.Now;
            // Integer division floors the hour to its block, e.g. with 8 hours, 14:35 gives 14/8*8
            // = 8, so the block starts at 08:00.
            int hour = now.Hour / this.gameDayHours * this.gameDayHours;
            return new DateTime(now.Year, now.Month, now.Day, hour, 0, 0);
        }
        public int GetSecondToNextGameDay()
        {
            this.Initialize();
            if (DateTime.Compare(DateTime.Now, this.nextGameDay) > 0)
            {
                // Returns 0 instead of a negative count once the target has passed.
                return 0;
            }
            return (int)this.nextGameDay.Subtract(DateTime.Now).TotalSeconds;
        }
        private void Save()
        {
            Lantelin.Saver.Lantelin.Save(this.nextGameDay.ToBinary(), "NextGameDayChecker_Hours." + gameObject.name + ".nextGameDay");
        }
        private void Load()
        {
            string key = "NextGameDayChecker_Hours." + gameObject.name + ".nextGameDay";
            if (Lantelin.Saver.Lantelin.Exists(key))
            {
                this.nextGameDay = DateTime.FromBinary(Lantelin.Saver.Lantelin.Load<long>(key));
            }
        }
    }
}
