/*
 * Shows one icon for the current spin-wheel prize while its timer is running, and hides the whole
 * container once fish counting finishes. The icons are checked again each time the object is
 * enabled. The event subscription lasts from Awake to OnDestroy, so the handler can still run
 * while the object is disabled.
 */
using Core.Utils;
using Evrario;
using UnityEngine;

public class RewardIconContainer: MonoBehaviour
{
   [SerializeField] private GameObject m_x2Icon = null;
   [SerializeField] private GameObject m_x3Icon = null;
   [SerializeField] private GameObject m_rainbowIcon = null;

   private void Awake()
   {
      GameEvents.FinishedCountingFish += HandleFinishedCountingFish;
   }

   private void OnDestroy()
   {
      GameEvents.FinishedCountingFish -= HandleFinishedCountingFish;

   }

   private void HandleFinishedCountingFish(ulong ammount)
   {
      //when fish finish counting, don't show prizes running icon.
      gameObject.SetActive(false);
   }

   private void OnEnable()
   {
      SpinTheWheelPopup.Prize prize = MonoSingleton<SpinWheelPrizeManager>.Instance.GetCurrentPrize();
      if(MonoSingleton<SpinWheelPrizeManager>.Instance.GetTimeRemaining() > 0)
      {
         // Any prize other than these three leaves the icons as they already were.
         switch (prize)
         {
            case SpinTheWheelPopup.Prize.X2_MULTIPLIER:
               m_x2Icon.SetActive(true);
               m_x3Icon.SetActive(false);
               m_rainbowIcon.SetActive(false);
               break;
            case SpinTheWheelPopup.Prize.X3_MULTIPLIER:
               m_x2Icon.SetActive(false);
               m_x3Icon.SetActive(true);
               m_rainbowIcon.SetActive(false);
               break;
            case SpinTheWheelPopup.Prize.MORE_SPECIAL_FISH:
               m_x2Icon.SetActive(false);
               m_x3Icon.SetActive(false);
               m_rainbowIcon.SetActive(true);
               break;
         }
      }
      else
      {
         // When no time remains, every icon is hidden, whatever the prize.
         m_x2Icon.SetActive(false);
         m_x3Icon.SetActive(false);
         m_rainbowIcon.SetActive(false);
      }
   }
}
