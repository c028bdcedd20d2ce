/*
 * Shows an int in the attached Text with current-culture grouping, either at once or by counting
 * from the shown value to a target over one second; steps come at doubling intervals, each closing
 * half the remaining gap, so the number jumps and then eases in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ValueAnimator : MonoBehaviour {

    /// <summary>
    /// An interrupted animation leaves its intermediate value here, and the next animation starts
    /// from it.
    /// </summary>
    private int currentValue;
    private Coroutine currentCoroutine;

    public delegate void ValueChangedDelegate(int value);

    /// <summary>
    /// Raised only by the animation and only when the shown value changes, never by
    /// SetValueImmediate.
    /// </summary>
    public event ValueChangedDelegate ValueChanged;

    private string GetFormattedValue (int value) {
        return value.ToString ("N0", System.Globalization.CultureInfo.CurrentCulture);
    }

    public void SetValueImmediate (int value) {
        if (currentCoroutine != null) {
            StopCoroutine (currentCoroutine);
            currentCoroutine = null;
        }
        currentValue = value;
        GetComponent<Text>().text = GetFormattedValue(value);
    }

    public void SetValue (int value) {
        if (currentCoroutine != null) {
            StopCoroutine (currentCoroutine);
            currentCoroutine = null;
        }
        currentCoroutine = StartCoroutine (AnimatedValueCoroutine (value));
    }

    /// <summary>
    /// Returns 2^step / 2^maxSteps, with step 0 giving 0; for maxSteps 8, step 1 gives 2/256 and
    /// step 8 gives 1.
    /// </summary>
    private float normalizedTime (int step, int maxSteps) {
        int total = (int)Mathf.Pow (2, maxSteps);
        int current = step == 0 ? 0 : (int)Mathf.Pow (2, step);
        return (float)current / total;
    }

    private IEnumerator AnimatedValueCoroutine (int value) {
        int prevValue = currentValue;
        int valueDelta = value - prevValue;
        float animationDuration = 1f;
        float prevNormalizedTime = 0;
        int stepCount = 8;
        for (int i = 0; i < stepCount; i++) {
            float currentNormalizedTime = normalizedTime (i + 1, stepCount);
            // The waits are 2, 2, 4 … 128 out of 256, which add up to exactly animationDuration.
            yield return new WaitForSeconds ((currentNormalizedTime - prevNormalizedTime) * animationDuration);
            float reverseTime = normalizedTime (stepCount - i - 1, stepCount);
            // reverseTime halves from 0.5 down to 0, so a move from 0 to 1000 shows 500, 750, 875
            // … and ends at exactly 1000; the int cast truncates toward zero, which also works for
            // falling values.
            int newValue = prevValue + valueDelta - (int)(valueDelta * reverseTime);
            if (currentValue != newValue) {
                currentValue = newValue;
                GetComponent<Text>().text = GetFormattedValue(currentValue);
                if (ValueChanged != null) {
                    ValueChanged (currentValue);
                }
            }
            prevNormalizedTime = currentNormalizedTime;
        }
        currentCoroutine = null;
    }

}
