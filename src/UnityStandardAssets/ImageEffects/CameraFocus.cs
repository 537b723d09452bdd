/*
 * Each frame, casts a ray along the camera's forward axis and eases the depth-of-field focal
 * length toward the distance of whatever it hits.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace UnityStandardAssets.ImageEffects
{
    public sealed class CameraFocus : MonoBehaviour
    {
#pragma warning disable 0649
        [SerializeField] private Camera m_camera;
        [SerializeField] private DepthOfField m_depthOfField;

        [SerializeField] private float m_focusDelay;
#pragma warning restore 0649

        private void Update()
        {
            var trans = m_camera.transform;
            RaycastHit raycast;
            if (Physics.Raycast(trans.position, trans.forward, out raycast))
            {
                // The blend factor is deltaTime × m_focusDelay, so larger values refocus faster.
                // If nothing is hit, the focal length stays where it is.
                m_depthOfField.focalLength = Mathf.Lerp(m_depthOfField.focalLength, raycast.distance, Time.deltaTime*m_focusDelay);
            }
        }
    }
}
