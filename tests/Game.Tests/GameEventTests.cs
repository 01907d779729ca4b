/*
 * Checks that a skin event raised while its listener's object is inactive reaches nothing, and
 * that after activation the same skin instance reaches the listener's response.
 */
using UnityEngine;
using Xunit;

public class GameEventTests
{
    [Fact]
    public void RaisedSkinReachesAnEnabledListenerOnly()
    {
        Engine.Reset();
        GameEvent_Skin skinGained = ScriptableObject.CreateInstance<GameEvent_Skin>();
        Skin skin = ScriptableObject.CreateInstance<Skin>();
        GameObject holder = new GameObject("Listener");
        holder.SetActive(false);
        GameEventListener_Skin listener = holder.AddComponent<GameEventListener_Skin>();
        listener.Event = skinGained;
        Skin received = null;
        listener.Response.AddListener(s => received = s);

        skinGained.Raise(skin);
        Assert.Null(received);

        holder.SetActive(true);
        skinGained.Raise(skin);
        Assert.Same(skin, received);
    }
}
