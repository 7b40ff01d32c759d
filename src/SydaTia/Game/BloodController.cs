/*
 * Drives a world-space health bar: each LateUpdate turns the bar to face the main camera's
 * direction, and UpdateHPSlider sets the slider value.
 */
using UnityEngine.UI;
using UnityEngine;

namespace SydaTia.Game
{
    public class BloodController : MonoBehaviour
    {
        [SerializeField]
        private Slider slider;

        private Transform cameraTransform;

        private void Awake()
        {
            // Cached once, so Camera.main must exist when Awake runs, and a later change of main
            // camera is not followed.
            cameraTransform = Camera.main.transform;
        }

        private void LateUpdate()
        {
            this.transform.forward = cameraTransform.forward;
        }

        public void UpdateHPSlider(double progress)
        {
            // With the slider's default 0 to 1 range, a progress of 0.25 fills a quarter of the
            // bar.
            slider.value = (float)progress;
        }
    }
}
