/*
 * Action that sets obj active or inactive according to value and always reports success.
 */
using Assets.Source.AI.Core;
using UnityEngine;

namespace Assets
{
    class ActivateGameObjectAction : IAction
    {
        public bool value = false;
        public GameObject obj;
        public bool Execute(GameObject go)
        {
            obj.SetActive(value);
            return true;
        }
    }
}
