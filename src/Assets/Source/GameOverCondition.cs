/*
 * Condition that holds once the shared game clock reaches zero or below.
 */
using Assets.Source.Plugin;
using UnityEngine;

namespace Assets.Source
{
    class GameOverCondition : ICondition
    {
        public bool Eval(GameObject go)
        {
            return Game.Timer <= 0;
        }
    }
}
