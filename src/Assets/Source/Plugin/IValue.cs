/*
 * A read-only value source that AnimateMaterial reads every frame.
 */
using UnityEngine;

namespace Assets.Source.Plugin
{
    public interface IValue<T>
    {
        public T Value { get; }
    }


}
