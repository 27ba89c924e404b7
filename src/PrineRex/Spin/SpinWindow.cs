/*
 * The prize wheel window. Start runs a coroutine that hides both buttons, waits spinDelay and
 * tweens the wheel to the chosen slot. It then shows the double button and, after doubleWaitTime,
 * continue, or shows continue alone. SetData and SetCanDouble must be called before Start, and the
 * completion callback lets the mediator update canDouble before the coroutine reads it.
 */
using DG.Tweening;
using System.Collections;
using PrineRex.Utils.Extensions;
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace PrineRex.Spin
{
    public class SpinWindow : Window
    {
        [SerializeField]
        private GameObject doubleButton;

        [SerializeField]
        private GameObject continueButton;

        [SerializeField]
        private SpinPrize[] spinPrizes;

        [SerializeField]
        private Transform spinWheel;

        [Space]
        [SerializeField]
        private float spinDuration = 3f;

        [SerializeField]
        private int spinRotations = 3;

        [SerializeField]
        private float firstPrizeOffset = 30f;

        [SerializeField]
        private float spinDelay = 2f;

        [SerializeField]
        private float doubleWaitTime = 3f;

        public UnityAction OnSpinComplete;

        private int prizeIndex;
        private bool canDouble;

        protected override void Start()
        {
            StartCoroutine(SpinCor());
            base.Start();
        }

        private IEnumerator SpinCor()
        {
            doubleButton.SetActive(false);
            continueButton.SetActive(false);
            yield return new WaitForSeconds(spinDelay);
            Spin();
            // The extra 0.1 seconds lets the tween's completion callback, which may change
            // canDouble, run before the check.
            yield return new WaitForSeconds(spinDuration + 0.1f);
            if (canDouble)
            {
                doubleButton.SetActive(true);
                yield return new WaitForSeconds(doubleWaitTime);
                continueButton.SetActive(true);
            }
            else
            {
                continueButton.SetActive(true);
            }
        }

        public void SetData(int[] prizes, int prizeIndex)
        {
            this.prizeIndex = prizeIndex;
            // Stops at the shorter of the two arrays, so extra prizes or slots are left untouched.
            for (int i = 0; i < prizes.Length && i < spinPrizes.Length; i++)
            {
                spinPrizes[i].SetPrize(prizes[i]);
            }
        }

        public void SetCanDouble(bool canDouble)
        {
            this.canDouble = canDouble;
        }

        private void Spin()
        {
            // Slots are 60 degrees apart. Prize 2 with offset 30 lands between 128 and 172
            // degrees, plus spinRotations full turns.
            float angle = prizeIndex * 60f + firstPrizeOffset + Random.Range(-22f, 22f);
            spinWheel.DOLocalRotate(new Vector3(0, 0, spinRotations * 360f + angle), spinDuration, RotateMode.FastBeyond360).SetEase(Ease.OutCubic).OnComplete(DispatchComplete);
        }

        private void DispatchComplete()
        {
            OnSpinComplete.Dispatch();
        }
    }
}
