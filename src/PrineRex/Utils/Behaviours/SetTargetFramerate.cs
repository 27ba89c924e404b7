/*
 * Sets Application.targetFrameRate to the serialized value, 60 by default, at Start.
 */
using UnityEngine;

namespace PrineRex.Utils.Behaviours
{
    public class SetTargetFramerate : MonoBehaviour
    {
        [SerializeField] private int targetFramerate = 60;

        private void Start ()
        {
            Application.targetFrameRate = targetFramerate;
        }
    }
}
