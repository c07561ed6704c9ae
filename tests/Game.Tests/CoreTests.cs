/*
 * Tests Core's hook helpers on plain lists of ActionHook. TriggerHooks calls each live hook with
 * the event's parameters and removes hooks whose component was destroyed. RemoveHook drops a
 * single entry by name.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CoreTests
{
    /// <summary>
    /// Records the parameters of each hook call, so the test can see which hooks ran and what they
    /// received.
    /// </summary>
    sealed class Listener : MonoBehaviour
    {
        public readonly List<object[]> calls = new List<object[]>();

        public void OnHook(object[] data, object[] parameters)
        {
            calls.Add(parameters);
        }
    }

    [Fact]
    public void TriggerHooksRunsEachHookAndDropsOneWhoseObjectIsGone()
    {
        Listener alive = new GameObject("alive").AddComponent<Listener>();
        Listener gone = new GameObject("gone").AddComponent<Listener>();
        List<ActionHook> hooks = new List<ActionHook>
        {
            new ActionHook("alive", alive.OnHook),
            new ActionHook("gone", gone.OnHook)
        };
        // Destroy takes effect only at the end of a frame, so a frame is run before the trigger to
        // make the object really gone.
        Object.Destroy(gone.gameObject);
        PlayerLoop.Frame();

        Core.TriggerHooks(hooks, "placed", 3);

        Assert.Equal(new object[] { "placed", 3 }, Assert.Single(alive.calls));
        Assert.Empty(gone.calls);
        Assert.Equal("alive", Assert.Single(hooks).name);
        Object.Destroy(alive.gameObject);
        PlayerLoop.Frame();
    }

    [Fact]
    public void RemoveHookRemovesOnlyTheFirstOfTheName()
    {
        ActionHook.Action nothing = (data, parameters) => { };
        List<ActionHook> hooks = new List<ActionHook> { new ActionHook("a", nothing), new ActionHook("b", nothing), new ActionHook("a", nothing) };

        Core.RemoveHook(hooks, "a");

        Assert.Equal(new[] { "b", "a" }, hooks.ConvertAll(h => h.name));
    }
}
