/*
 * Drains the attached slider every frame and refills it to 1 once it reaches 0.
 */
using UnityEngine;

public class SaveMeDialogSmoothScale : MonoBehaviour
{
    UISlider slider;
    public float reduceSpeed = 3.0f;

    void Start()
    {
        slider = GetComponent<UISlider>();
    }

    void Update()
    {
        if (slider.sliderValue <= 0)
        {
            slider.sliderValue = 1.0f;
        }
        // Uses fixedDeltaTime, so the drop per frame is fixed: a step of 0.02 gives 0.06 per frame
        // at reduceSpeed 3.
        slider.sliderValue -= reduceSpeed * Time.fixedDeltaTime;
    }
}
