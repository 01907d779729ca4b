/*
 * When the object is destroyed and its player's type is the bot type, raises EOnPutbackName with
 * the profile's name so that listeners can return it.
 */
using UnityEngine;

public class NicknameSetter : MonoBehaviour
{
    public delegate void DOnPutbackName(string name);
    public event DOnPutbackName EOnPutbackName;
    public GameEvent_StringVariable putbackNameEvent;
    public Player player;
    public StringVariable botType;
    void OnDestroy() {
        PutbackName();
    }
    public void PutbackName()
    {
        if(player.playerType == botType){
            string name = player.GetComponent<PlayerProfileSetter>().playerProfile.name;
            EOnPutbackName(name);
        }
    }
}
