/*
 * Makes the needle flick as the wheel's pegs pass, every 60 degrees of wheel rotation, and ticks
 * each time it is released.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using PrineRex.Audio;
using UnityEngine;

namespace PrineRex.Spin
{
	public class SpinNeedle : View
	{
		[Inject]
		private AudioClipsConfig audioClipsConfig;

		[Inject]
		private AudioPlayerModel audioPlayerModel;

        [SerializeField]
        private Transform spinWheel;

        [SerializeField]
        private float lerpStrength = 5f;

        [SerializeField]
        private float rotationStrength = 2f;

        [SerializeField]
        private float wheelRotationThreshold = 10f;

        [SerializeField]
        private float angleOffset = 5f;

        private bool needleAngleLocked = true;

        private void Update()
        {
            float angle = spinWheel.localRotation.eulerAngles.z;
            // With offset 5 and threshold 10, a wheel angle of 3 gives 8, inside the threshold, so
            // the needle snaps toward 16 degrees at rate 55. An angle of 20 gives 25, so the
            // target is 0 and the needle eases back at lerpStrength.
            float offsetAngle = (angle + angleOffset) % 60f;
            float target = offsetAngle > wheelRotationThreshold ? 0f : offsetAngle * rotationStrength;
            float lerp = Time.deltaTime * (target > 0f ? 55f : lerpStrength);
            transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(0f, 0f, -target), lerp);

            // The tick plays only on the frame the target returns to zero after being nonzero.
            if (target == 0f)
            {
                if (!needleAngleLocked)
                {
                    audioPlayerModel.PlaySfx(audioClipsConfig.spinTick);
                }
                needleAngleLocked = true;
            }
            else
            {
                needleAngleLocked = false;
            }
        }
    }
}
