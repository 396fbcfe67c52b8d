/*
 * One step run on a game object; returning true lets TimeLine move to the next step.
 */
using UnityEngine;

namespace Assets.Source.AI.Core
{
    public interface IAction
    {
        public bool Execute(GameObject go);
    }
}
