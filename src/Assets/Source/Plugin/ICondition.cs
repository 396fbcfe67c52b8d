/*
 * A test on a game object; TimeLine skips its whole update when this returns false.
 */
using UnityEngine;

namespace Assets.Source.Plugin
{
    public interface ICondition
    {
        public bool Eval(GameObject go);

    }
}
