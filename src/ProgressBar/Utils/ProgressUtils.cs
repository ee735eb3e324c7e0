/*
 * Two one-method interfaces whose implementers change a float value by a given amount.
 */
namespace ProgressBar.Utils
{
    using UnityEngine.Events;

    public interface IDecrementable { void DecrementValue(float dec); }
    public interface IIncrementable { void IncrementValue(float inc); }
}
