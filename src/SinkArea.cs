/*
 * While a Player-tagged object with a SinkAction, found from the touching collider through
 * Finder.SearchOwner, stays in this trigger, the area starts or ends its sinking, passing
 * parameter as the sink speed or the resume rate.
 */
using UnityEngine;
using ARPG;

public class SinkArea : MonoBehaviour
{
    public enum AreaType{
        Sink,
        ResumeRight,
        ResumeLeft
    }
    public AreaType areaType;
    [Tooltip("Sinkの場合は沈む時間, Resumeの場合は移動中に浮き上がる量(移動速度に比例)")]
    public float parameter;

    /// <summary>
    /// This runs on every physics step of the overlap, so the values and the StartSink or EndSink
    /// call are applied again each step, not once.
    /// </summary>
    private void OnTriggerStay2D(Collider2D inCollider) {
        SinkAction sinkAction = _GetSinkAction(inCollider);
        if (sinkAction == null) {
            return;
        }
        switch (areaType) {
            case AreaType.Sink:
                sinkAction.sinkSpeed = parameter;
                sinkAction.StartSink();
                break;
            case AreaType.ResumeRight:
                sinkAction.resumeRate = parameter;
                sinkAction.isLeftResume = false;
                sinkAction.EndSink();
                break;
            case AreaType.ResumeLeft:
                sinkAction.resumeRate = parameter;
                sinkAction.isLeftResume = true;
                sinkAction.EndSink();
                break;
        }
    }
    private SinkAction _GetSinkAction(Collider2D inCollider) {
        var sinkAction = Finder.SearchOwner<SinkAction>(inCollider);
        if (sinkAction == null) {
            return null;
        }
        if (sinkAction.gameObject.tag != "Player" ) {
            return null;
        }
        return sinkAction;
    }
}
