// Stand-in for the Spine runtime: a SkeletonAnimation with no animation data of its own. Its
// AnimationState raises Event when the host input or a test emits a Spine event, standing in for the
// animation data; with no data, no animation ends, so End is never raised.
using System;
using UnityEngine;

namespace Spine
{
    public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
    public delegate void StartEndDelegate(AnimationState state, int trackIndex);

    public class EventData
    {
        public string Name;
    }

    public class Event
    {
        public EventData Data;
        public override string ToString() { return Data.Name; }
    }

    public class AnimationState
    {
        internal string m_animation;
        public event EventDelegate Event;
        public event StartEndDelegate End;
        internal void emit(string name) { Event?.Invoke(this, 0, new Event { Data = new EventData { Name = name } }); }
        public override string ToString() { return m_animation; }
    }
}

public class SkeletonAnimation : MonoBehaviour
{
    Spine.AnimationState m_state = new Spine.AnimationState();
    public bool loop;
    public float timeScale = 1;
    public Spine.AnimationState state { get { return m_state; } }
    public string AnimationName { get { return m_state.m_animation; } set { m_state.m_animation = value; } }

    /// <summary>The host or a test emits a Spine event.</summary>
    public void emit(string eventName) { m_state.emit(eventName); }
    protected override void onClone() { m_state = new Spine.AnimationState { m_animation = m_state.m_animation }; }
}

[AttributeUsage(AttributeTargets.Field)]
public class SpineAnimation : Attribute
{
    public string dataField;
    public SpineAnimation(string startsWith = "", string dataField = "") { this.dataField = dataField; }
}
