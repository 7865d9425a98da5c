/*
 * Declares resource kinds, plus the fill states under which an event may be sent.
 */
using UnityEngine; 






public enum ResourceTypeEnum
{
    Light,
    Sound,
    None
}

//满足事件触发条件的类型
public enum EventSendConditiion
{
    HalfUp,
    FullUp,
    Empty,
    None
}
