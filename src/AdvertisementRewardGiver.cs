/*
 * Picks one reward event by the main level. Levels up to 5 raise the first entry, 6 to 10 the
 * second and 11 to 15 the third. Above 15 nothing is raised.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdvertisementRewardGiver : MonoBehaviour
{
    public List<GameEvent> advertisementRewardDatas;
    public IntVariable mainLevel;

    public void RaiseAdvertisementEventByLevel()
    {
        if(mainLevel.value <= 5)
        {
            advertisementRewardDatas[0].Raise();
        }
        else if(mainLevel.value <= 10)
        {
            advertisementRewardDatas[1].Raise();
        }
        else if (mainLevel.value <= 15)
        {
            advertisementRewardDatas[2].Raise();
        }
    }
}
