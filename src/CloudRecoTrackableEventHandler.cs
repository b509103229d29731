/*
 * A behaviour with no methods of its own; it only carries one object reference.
 */
using UnityEngine;

public class CloudRecoTrackableEventHandler : MonoBehaviour
{
    //识别卡片后显示的物体
    public GameObject obj;
}
