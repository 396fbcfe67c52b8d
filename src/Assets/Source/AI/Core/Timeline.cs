/*
 * Runs a list of actions in order on a game object, gated by an optional condition that must hold
 * on each update. Each update resumes at the stored index and keeps executing actions back to back
 * while they report completion, so several can finish in one call.
 */
using Assets.Source.Plugin;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Assets.Source.AI.Core
{
    [ShowOdinSerializedPropertiesInInspector]
    public class TimeLine
    {
        [HorizontalGroup("1"), OdinSerialize]
        public bool Active = true;
        [HorizontalGroup("1"), OdinSerialize]
        public bool Loop = true;
        [ReadOnly]
        public string CurrentAction;
        [OdinSerialize]
        public IAction[] Actions = new IAction[] { };

        [OdinSerialize]
        public ICondition Condition;

        int currentAction = 0;

        public void Init(GameObject gameObject, ScriptedBehavior sb)
        {

        }
        
        

        public void Update(GameObject go)
        {
            if (Active)
            {
                if (Condition != null)
                {
                    if (!Condition.Eval(go))
                    {
                        return;
                    }
                }
                if (Actions.Length > currentAction)
                {
                    CurrentAction = Actions[currentAction].GetType().ToString();
                    // An action that returns false stays current and is tried again on the next
                    // update.
                    while (Actions[currentAction].Execute(go))
                    {
                        currentAction++;

                        if (Actions.Length == currentAction)
                        {
                            if (Loop)
                            {
                                currentAction = 0;
                                // Returning right after wrapping means a looping list restarts on
                                // the next update, not within this one.
                                return;
                            }
                            // Without looping the index stays equal to the length, so the length
                            // check above skips every later update.
                            break;
                        }
                    }
                }
            }
        }
    }
}
