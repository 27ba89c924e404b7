/*
 * Turns on the serialized behaviour when this object awakes, so that behaviour can stay disabled
 * in the scene.
 */
using UnityEngine;

namespace PrineRex.Utils.Behaviours
{
    public class EnableOnAwake : MonoBehaviour
    {
        [SerializeField] private Behaviour behaviour;

        private void Awake()
        {
            behaviour.enabled = true;
        }
    }
}
