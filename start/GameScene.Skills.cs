using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Skills: the staff's skills (strikes, self effects, a staying fire, an enter zone) with their
/// animation states, each element's pack of five that the human holds, and the game screen's skill
/// buttons that the keys Q W E R F and a click both press.
/// </summary>
public partial class GameScene
{
    public Skill guard, blaze, snare;
    private WeaponData staff;

    private void BuildSkills()
    {
        Content c = content;
        staff = game.weaponAttacher.weapons[0];
        slash.skillButtonSprite = new Sprite { name = "Slash" };
        guard = Guard();
        blaze = Blaze();
        snare = Snare();
        SkillState(staff, guard, "OnSelfEffect", 0.4f);
        SkillState(staff, blaze, "OnSkillObjeCreate", 0.5f);
        SkillState(staff, snare, "OnSkillObjeCreate", 0.5f);
        staff.skills.AddRange(new[] { guard, blaze, snare });

        // Each element's own five, in key order; the first one's element is the one the player's
        // element level follows. Bots keep the Slash pack.
        Fill(c.fireSkills, slash, Self("Rage", c.fire, 6f, rage), blaze, snare, Self("Execute", c.fire, 8f, execute));
        Fill(c.waterSkills, Strike("Wave", c.water, 1f, Damage("WaveDamage")), guard, Self("Mend", c.water, 6f, heal),
            Self("Tide", c.water, 8f, tide), Strike("Torrent", c.water, 5f, Damage("TorrentDamage"), push));
        Fill(c.earthSkills, Strike("Rock", c.earth, 1f, Damage("RockDamage")), Self("Bulwark", c.earth, 8f, shield),
            Strike("Stomp", c.earth, 5f, stun), Strike("Entangle", c.earth, 5f, bind), Strike("Thorn", c.earth, 4f, bleeding));
        Fill(c.windSkills, Strike("Gust", c.wind, 1f, Damage("GustDamage")), Self("Haste", c.wind, 6f, haste),
            Self("Venom", c.wind, 8f, venom), Strike("Hush", c.wind, 5f, hush), Self("Hunt", c.wind, 8f, hunt));
    }

    private static void Fill(ActiveSkillsPack pack, params Skill[] skills)
    {
        foreach (Skill skill in skills)
        {
            pack.activeSkillNames.Add(skill.skillName);
        }
    }

    /// <summary>A skill its user casts on itself, with the effects it lands on its user.</summary>
    private Skill Self(string name, StringVariable element, float cooldown, params Effect[] effects)
    {
        Skill skill = NewSkill(name, element, cooldown, SkillUsageType.SelfUsage);
        skill.effectPack = Pack(effects);
        SkillState(staff, skill, "OnSelfEffect", 0.4f);
        staff.skills.Add(skill);
        return skill;
    }

    /// <summary>A strike in front of its user that lands its effects on the first enemy it meets.</summary>
    private Skill Strike(string name, StringVariable element, float cooldown, params Effect[] effects)
    {
        Skill skill = NewSkill(name, element, cooldown, SkillUsageType.CreateObjeInTarget);
        skill.skillLocator = SkillLocator.Free;
        skill.prefabPositionOffset = new Vector3(1f, 0f, 0f);
        skill.poolerObjectCount = 1;
        GameObject strike = SkillObje(name + "Obje", 0.3f, 0.8f);
        OnCollideEffector effector = strike.AddComponent<OnCollideEffector>();
        effector.colliderCheckers.Add(strike.GetComponent<ColliderChecker>());
        effector.effectorType = EffectorType.ForEnemies;
        effector.damageLimitCount = 1;
        effector.dontEffectIfEffected = true;
        effector.data = Pack(effects);
        WirePrefab(strike);
        skill.skillPrefab = strike;
        skill.rangePrefab = SkillRange(name + "Range", 1.5f);
        SkillState(staff, skill, "OnSkillObjeCreate", 0.5f);
        staff.skills.Add(skill);
        return skill;
    }

    /// <summary>A strike's blow, twice the Slash's.</summary>
    private static Damager Damage(string name)
    {
        Damager damager = Content.Asset<Damager>(name);
        damager.damage = 2f;
        damager.instantEffect = true;
        return damager;
    }

    /// <summary>A skill button: its icon, its cooldown fill, and the click that uses its skill.</summary>
    private SkillButton NewSkillButton(GameObject parent, string name)
    {
        GameObject obje = Child(parent, name, typeof(RectTransform));
        SkillButton skillButton = obje.AddComponent<SkillButton>();
        skillButton.buttonColor = obje.AddComponent<Image>();
        skillButton.button = obje.AddComponent<Button>();
        skillButton.button.onClick.AddPersistentListener((UnityAction)skillButton.SkillUsed);
        skillButton.skillImage = Child(obje, name + "Icon", typeof(RectTransform)).AddComponent<Image>();
        skillButton.cooldownImage = Child(obje, name + "Cooldown", typeof(RectTransform)).AddComponent<Image>();
        skillButton.cooldownImage.type = Image.Type.Filled;
        skillButton.fadeColorBright = Color.white;
        skillButton.fadeColorDark = Color.gray;
        return skillButton;
    }

    /// <summary>The skill's animation on the weapon, named after it: its effect, then the player may act again.</summary>
    private static void SkillState(WeaponData weapon, Skill skill, string effectEvent, float length)
    {
        AnimatorState state = new AnimatorState { name = skill.skillName.value, length = length, next = "Idle" };
        state.events.Add(new AnimationEvent { time = 0.2f, functionName = effectEvent });
        state.events.Add(new AnimationEvent { time = length, functionName = "OnAnimationEnd" });
        weapon.animator.states.Add(state);
    }

    private Skill NewSkill(string name, StringVariable element, float cooldown, SkillUsageType usage)
    {
        Skill skill = Content.Asset<Skill>(name);
        skill.skillName = Content.Text(name);
        skill.skillButtonSprite = new Sprite { name = name };
        skill.skillElementType = element;
        skill.cooldown = cooldown;
        skill.usageType = usage;
        skill.activateWeapon.Add(content.weaponType);
        return skill;
    }

    /// <summary>A skill its user casts on itself: its defense doubled for three seconds.</summary>
    private Skill Guard()
    {
        Skill skill = NewSkill("Guard", content.water, 5f, SkillUsageType.SelfUsage);
        Buff buff = Content.Asset<Buff>("GuardBuff");
        buff.defenseRate = 1f;
        buff.effectTime = 3f;
        buff.removeEffetsAfterEffectTime = true;
        skill.effectPack = Pack(buff);
        return skill;
    }

    /// <summary>A fire that stays where it was cast and burns the enemies inside it every half second.</summary>
    private Skill Blaze()
    {
        Skill skill = NewSkill("Blaze", content.fire, 4f, SkillUsageType.CreateObjeInTarget);
        skill.skillLocator = SkillLocator.Free;
        skill.prefabPositionOffset = new Vector3(2f, 0f, 0f);
        skill.poolerObjectCount = 1;
        GameObject fire = SkillObje("BlazeObje", 2f, 1.5f);
        OnStayEffector effector = fire.AddComponent<OnStayEffector>();
        effector.colliderCheckers.Add(fire.GetComponent<ColliderChecker>());
        effector.effectorType = EffectorType.ForEnemies;
        effector.damageLimitCount = 3;
        effector.useEffectLoop = true;
        effector.effectTime = 0.5f;
        Damager burn = Content.Asset<Damager>("BlazeBurn");
        burn.damage = 1f;
        burn.instantEffect = true;
        effector.data.Add(Pack(burn));
        WirePrefab(fire);
        skill.skillPrefab = fire;
        return skill;
    }

    /// <summary>A ring of fire around its user that strikes each enemy once as it enters.</summary>
    private Skill Snare()
    {
        Skill skill = NewSkill("Snare", content.fire, 6f, SkillUsageType.CreateObjeInTarget);
        skill.skillLocator = SkillLocator.ByPlayerPosition;
        skill.poolerObjectCount = 1;
        GameObject zone = SkillObje("SnareObje", 3f, 2.5f);
        EnterExitEffector effector = zone.AddComponent<EnterExitEffector>();
        effector.colliderCheckers.Add(zone.GetComponent<ColliderChecker>());
        effector.effectorType = EffectorType.ForEnemies;
        Damager strike = Content.Asset<Damager>("SnareStrike");
        strike.damage = 1f;
        strike.instantEffect = true;
        effector.effectPack = Pack(strike);
        WirePrefab(zone);
        skill.skillPrefab = zone;
        return skill;
    }

    /// <summary>A skill object: a trigger circle that lives for a while and sees players and builds.</summary>
    private static GameObject SkillObje(string name, float liveTime, float radius)
    {
        GameObject obje = new GameObject(name);
        Engine.KeepOutsideScene(obje);
        SkillObjeController controller = obje.AddComponent<SkillObjeController>();
        controller.liveTime = liveTime;
        controller.skillObje = obje.transform;
        CircleCollider2D circle = obje.AddComponent<CircleCollider2D>();
        circle.isTrigger = true;
        circle.radius = radius;
        obje.AddComponent<ColliderChecker>().tags.AddRange(new[] { "Player", "TargetBuild" });
        obje.AddComponent<SkillObjePointer>();
        return obje;
    }
}
