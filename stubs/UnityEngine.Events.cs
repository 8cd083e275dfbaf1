// Stand-in for Unity's engine: UnityEvent, wired by whoever builds the scene as the inspector does.
namespace UnityEngine.Events;

public delegate void UnityAction();

public class UnityEvent
{
    UnityAction listeners;

    public void AddListener(UnityAction call) => listeners += call;

    public void Invoke() => listeners?.Invoke();
}
