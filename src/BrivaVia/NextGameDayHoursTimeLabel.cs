/*
 * Shows the time until the game-day clock's next game day in a UI Text, updated once per second
 * while the label is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
namespace BrivaVia
{
    public class NextGameDayHoursTimeLabel : MonoBehaviour
    {
        public Text text;
        /// <summary>
        /// Only GetSecondToNextGameDay is used on it, and it stays null unless gameDayClock is set.
        /// </summary>
        private NextGameDayPlayFabChecker_Hours gameDayToShow;
        public bool gameDayClock;
        private bool done;
        private void OnEnable()
        {
            // done is cleared here and set in OnDisable, so after a disable the loop ends at its
            // next check.
            this.done = false;
            this.gameDayToShow = this.GetGameDayToShow();
            StartCoroutine(this.RefreshCoroutine());
        }
        private void OnDisable()
        {
            this.done = true;
        }
        private NextGameDayPlayFabChecker_Hours GetGameDayToShow()
        {
            if (this.gameDayClock)
            {
                return Lantelin.NextTimeChecker.GameDayClock;
            }
            return null;
        }
        private IEnumerator RefreshCoroutine()
        {
            while (!this.done)
            {
                this.text.text = Lantelin.Utils.GetFormattedTime_Hours(this.gameDayToShow.GetSecondToNextGameDay());
				yield return new WaitForSeconds(1f);
            }
        }
    }
}
