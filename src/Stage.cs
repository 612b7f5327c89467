/*
 * An in-game scene that owns stage behaviour-tree parameters and lazily builds a controller for
 * them.
 */
using ARPG.BehaviourTree;
using ARPG.Common;
using UnityEngine;

public class Stage : SceneBehaviour 
{
    public bool isRestartScene;

    public BT_ParamArray[] stageParamArrays;
    Stage_ParamsControler _paramsControler;

    public override SceneType GetSceneType()
    {
        return SceneType.InGame;
    }

    public Stage_ParamsControler paramsControler{
        get { 
            // Built on first access: Setup receives the arrays, then Start binds this stage and
            // builds the dictionary.
            if(_paramsControler == null){
                _paramsControler = new Stage_ParamsControler();
                _paramsControler.Setup(stageParamArrays,null);
                _paramsControler.Start(this);
            }
            return _paramsControler;
        }
    }

    public BT_ParamArray[] GetStageParamArrays()
    {
        return stageParamArrays;
    }

}
