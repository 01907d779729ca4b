using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Başlangıçta oyun modu başlayınca üretilecek objeler için tutuyor olan class
/// bunu enviromenteSetterA taşımak mantıklı değil çünkü oraya buraya ihtiyaç duyan şeyler şeyleri ekleyip çıkarmamız lazım. Çünkü enviorementSetter modeEnviorementF deüretilince çalışır typeri
/// </summary>
public class SpawnSet_EnviorementObje
{
    public StringVariable packName;

    public int currentSetNo;

    public EnviorementObjeType enviorementObjeType;

    public int teamNo;

    /// <summary>
    /// hangi spawneventinde hangi üniteler spawn olacak ne kadar eleman var ise current = count overlow hatası yemiyoruz
    /// </summary>
    public List<SpawnSetPart_EnviorementObje> parts;

    /// <summary>
    /// Sets start at event 0 with no parts; teamNo and type keep their defaults in this overload.
    /// </summary>
    public SpawnSet_EnviorementObje(StringVariable objeName)
    {
        packName = objeName;
        this.currentSetNo = 0;
        parts = new List<SpawnSetPart_EnviorementObje>();
    }
    public SpawnSet_EnviorementObje(StringVariable objeName, int teamNo, EnviorementObjeType enviorementObjeType)
    {
        packName = objeName;
        this.currentSetNo = 0;
        this.enviorementObjeType = enviorementObjeType;
        this.teamNo = teamNo;
        parts = new List<SpawnSetPart_EnviorementObje>();
    }
}
/// <summary>
/// Birinci index 0. eventi temsil ediyor
/// </summary>
public class SpawnSetPart_EnviorementObje
{
    /// <summary>
    /// Aynı spawnda hangi objelerin oluşması gerektiğini barındırır
    /// </summary>
    public List<GameObject> setObjects;

    public SpawnSetPart_EnviorementObje(List<GameObject> setObjects)
    {
        this.setObjects = setObjects;
    }
}
