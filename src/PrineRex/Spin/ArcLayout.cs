/*
 * Spaces all children evenly around a circle of the given radius, clockwise from angleOffset
 * degrees, and turns each one so its local up axis points outward. It runs only in Awake, which
 * also runs in edit mode.
 */
using UnityEngine;

namespace PrineRex.Spin
{
    [ExecuteInEditMode]
    public class ArcLayout : MonoBehaviour
    {
        [SerializeField]
        private float radius;

        [SerializeField]
        private float angleOffset;

        private void Awake()
        {
            Refresh();
        }
        
        private void Refresh()
        {
            int childCount = transform.childCount;
            // With 6 children each step is 60 degrees; with none, the division gives infinity but
            // the loop never runs.
            float rotAngle = (2f * Mathf.PI) / childCount;
            float offset = Mathf.Deg2Rad * angleOffset;
            for (int i = 0; i < childCount; i++)
            {
                Transform child = transform.GetChild(i);
                float angle = -i * rotAngle + offset;
                child.localPosition = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * radius;
                child.localRotation = Quaternion.LookRotation(Vector3.forward, child.localPosition);
            }
        }
    }
}
