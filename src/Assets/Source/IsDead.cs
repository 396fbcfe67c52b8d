/*
 * Condition that holds when the assigned animal is dead, ignoring the GameObject argument.
 */
using Assets.Source.Plugin;
using UnityEngine;

namespace Assets.Source
{
    class IsDead : ICondition
    {
        public Animal animal;

        public bool Eval(GameObject go)
        {
            return animal.Dead;
        }
    }
}
