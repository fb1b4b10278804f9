/*
 * Remembers across sessions when a daily check was last marked and reports whether a new day has
 * begun since. The timestamp is saved with DateTime.ToBinary under a key built from the GameObject
 * name, so checkers on objects with the same name share it.
 */
using System;
using UnityEngine;
namespace BrivaVia
{
    public class NextDayChecker : MonoBehaviour
    {
        /// <summary>
        /// Stays MinValue until a saved value is loaded, so a checker that was never marked
        /// compares against the earliest date.
        /// </summary>
        DateTime lastCheck = DateTime.MinValue;
        bool initialized;
        private void Initialize()
        {
            if (!this.initialized)
            {
                this.Load();
                this.initialized = true;
            }
        }
        public bool IsNextDay()
        {
            this.Initialize();
            return Lantelin.Utils.IsAtLeastNextDay(DateTime.Now, this.lastCheck);
        }
        public void SetCheckAtNow()
        {
            this.lastCheck = DateTime.Now;
            this.Save();
        }
        private void Save()
        {
            Lantelin.Saver.Lantelin.Save(this.lastCheck.ToBinary(), "NextTimeChecker.Day." + gameObject.name + ".lastCheck");
        }
        private void Load()
        {
            string key = "NextTimeChecker.Day." + gameObject.name + ".lastCheck";
            if (Lantelin.Saver.Lantelin.Exists(key))
            {
                this.lastCheck = DateTime.FromBinary(Lantelin.Saver.Lantelin.Load<long>(key));
            }
        }
    }
}
