/*
 * Destroys the given GameObject and reports the action finished immediately.
 */
using Assets.Source.AI.Core;
using UnityEngine;

namespace Assets.Source.Actions
{
    public class SelfDestraction : IAction
    {
        public bool Execute(GameObject go)
        {
            Object.Destroy(go);
            return true;
        }

    }
}
