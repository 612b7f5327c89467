/*
 * Builds the checker for a Conditional_Status node by mapping its CheckType to a concrete
 * StatusCheckerBase subclass. It then binds the checker to the node through Awake before returning
 * it.
 */
using UnityEngine;
using ARPG.BehaviourTree;

namespace Conditional.Status
{
    public static class CheckerFactory
    {
        public static StatusCheckerBase CreateStatusChecker(Conditional_Status parent)
        {
            StatusCheckerBase retChecker = null;
            switch (parent.data.checkType)
            {
                case CheckType.IsDead:
                    retChecker = new DeadCheck();
                    break;
                case CheckType.IsDamaged:
                    retChecker = new DamagedCheck();
                    break;
                case CheckType.IsBoolLabel:     //boolラベルなら
                    retChecker = new BoolLabelCheck();
                    break;
                case CheckType.IsBinded:
                    retChecker = new BindedCheck();
                    break;
                case CheckType.IsDeadAnimation:
                    retChecker = new DeadAnimationCheck();
                    break;
                case CheckType.IsActive:
                    retChecker = new ActiveCheck();
                    break;

            }

            // A CheckType without a case leaves retChecker null, and this call then throws, so
            // each new checker needs a case above.
            retChecker.Awake(parent);

            return retChecker;
        }
    }
}
