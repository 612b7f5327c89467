/*
 * Binds a parameter controller to its Stage: Start stores the stage, then builds the dictionary.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
    public class Stage_ParamsControler : ParamsControler_Base 
    {
        public Stage stage{get;private set;}
        public void Start(Stage inStage){
            stage = inStage;
            CreateDict();
        }
    }
}
