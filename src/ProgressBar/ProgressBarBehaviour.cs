namespace ProgressBar
{
    using UnityEngine;
    using UnityEngine.UI;
    using ProgressBar.Utils;

    /// <summary>
    /// A bar filled to Value, out of 100.
    /// </summary>
    public class ProgressBarBehaviour : MonoBehaviour, IIncrementable, IDecrementable
    {
        public Image m_Fill;

        private float m_Value;

        public float Value
        {
            get { return m_Value; }
            set
            {
                m_Value = Mathf.Clamp(value, 0f, 100f);
                m_Fill.fillAmount = m_Value / 100f;
            }
        }

        public void IncrementValue(float inc) { Value += inc; }

        public void DecrementValue(float dec) { Value -= dec; }
    }
}
