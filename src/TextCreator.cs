/*
 * Turns gameplay events into floating text messages. Awake subscribes this class's handlers to
 * events on the damage calculator, effect setter, health, level, reflector and ability setters.
 * Many handlers first drop sources flagged dontShowText or handled by SpecialDescription. Each
 * handler that shows a message builds a label, chooses a colour and size from the inspector
 * fields, takes a TextData from textPooler, fills it with SetTextData and raises EOnTextCreate
 * with it. The fields onUsage, positiveAmount and amountText are scratch state shared by every
 * handler and overwritten on each call.
 */
using UnityEngine;

public class TextCreator : MonoBehaviour
{
    public delegate void DOnTextCreate(TextData data);
    /// <summary>
    /// Subscribers receive the pooled TextData already filled with text, colour and size. It is
    /// invoked without a null check, so a listener must be attached before any handler runs.
    /// </summary>
    public event DOnTextCreate EOnTextCreate;

    /// <summary>
    /// Every handler that shows a message takes its TextData from here before filling it.
    /// </summary>
    public TextPooler textPooler;

    /// <summary>
    /// Read through SetTextData, which copies their current value. textBigSize is used for critical
    /// hits, dodges, reflections and the three prohibition messages; everything else uses
    /// textNormalSize.
    /// </summary>
    public FloatVariable textNormalSize;
    public FloatVariable textBigSize;

    /// <summary>
    /// Scratch reference to the TextData the current handler is filling; shared by all handlers.
    /// </summary>
    private TextData onUsage;

    public Color dieColor;

    public Color levelUpColor;
    public Color goldColor;
    /// <summary>
    /// Scratch values reused by the number-formatting handlers: positiveAmount holds the absolute
    /// value for the whole-number test, and amountText holds the formatted number.
    /// </summary>
    private float positiveAmount;
    private string amountText;

    public Color damageColor;
    public Color criticalHitColor;
    public Color percentDamageColor;
    public Color trueDamageColor;
    public Color dodgedColor;
    public Color damageReflectColor;

    public Color freezing;
    public Color bleeding;
    public Color poison;
    public Color burning;

    public Color buffColor;
    public Color debuffColor;

    /// <summary>
    /// Up marks a stat gain and down a loss. OnCooldownChanged uses them the other way round, so a
    /// cooldown rise shows in the down colour.
    /// </summary>
    public Color baseStatUpColor;
    public Color baseStatDownColor;

    public Color healColor;

    /// <summary>
    /// These are read through .color at the moment a message is built. removerColorPositive labels
    /// removal of debuffs, stun, heal prohibitors and poisons; removerColorNegative labels removal
    /// of buffs.
    /// </summary>
    public ColorVariable prohibitionColor;
    public ColorVariable removerColorPositive;
    public ColorVariable removerColorNegative;


    /// <summary>
    /// Event sources that Awake wires up. Every one except effectSetter is null-checked there and
    /// may be left unassigned.
    /// </summary>
    public TakenDamageCalculator takenDamageCalculator;
    public EffectSetter effectSetter;
    public PlayerLevelSetter levelSetter;
    public HealthSetter healthSetter;
    public HealthStealSetter healthStealSetter;
    public DamageReflectorSetter reflectorSetter;

    public AttackAbilitySetter attackAbilitySetter;
    public MoveAbilitySetter moveAbilitySetter;
    public PoisonSetter poisonSetter;

    /// <summary>
    /// effectSetter is dereferenced without a guard, so it must be assigned in the inspector.
    /// healthSetter feeds the heal prohibition, heal, true damage, raw damage and death handlers.
    /// </summary>
    private void Awake()
    {
        if (takenDamageCalculator != null)
        {
            takenDamageCalculator.EOnPlayerGotDamage += OnDamage;
            takenDamageCalculator.EOnPlayerGotPercentDamage += OnPercentDamage;
        }

        effectSetter.EOnStun += OnStun;

        if (moveAbilitySetter != null)
        {
            moveAbilitySetter.EOnUnableToMove += OnMoveProhbition;
        }
        if (attackAbilitySetter != null)
        {
            attackAbilitySetter.EOnUnableToAttack += OnAttackProhibition;
        }

        if(healthSetter!=null)
        {
            healthSetter.EOnHealProhibition += OnHealProhibition;
        }
        if (healthSetter != null)
        {
            healthSetter.EOnHealed += OnHeal;
            healthSetter.EOnGotTrueDamage += OnTrueDamage;
        }

        effectSetter.EOnDefenseRateChanged += OnDefenseRateChanged;

        effectSetter.EOnDamageRateChanged += OnAttackRateChanged;
        effectSetter.EOnSpeedRateChanged += OnSpeedRateChanged;
        effectSetter.EOnHealRateChanged += OnHealRateChanged;

        // Rate events carry fractions that are shown as percentages, while base events carry
        // absolute amounts that are shown as they are.
        effectSetter.EOnBaseDefenseChanged += OnBaseDefenseChanged;
        effectSetter.EOnBaseDamageChanged += OnBaseAttackChanged;
        effectSetter.EOnBaseSpeedChanged += OnBaseSpeedChanged;
        effectSetter.EOnBaseHealthChanged += OnBaseHealthChanged;

        effectSetter.EOnCriticalChanceChanged += OnCriticalChanceChanged;
        effectSetter.EOnCriticalDamageChanged += OnCriticalDamageChanged;
        effectSetter.EOnDodgeChanceChanged += OnDodgeChanceChanged;
        effectSetter.EOnHealthStealChanged += OnHealthStealChanged;
        effectSetter.EOnCooldownChanged += OnCooldownChanged;


        effectSetter.EOnPlayerDodged += OnDamageDodged;

        effectSetter.EOnPoison += OnPoison;

        effectSetter.EOnRemoveAttackDown += OnRemoveAttackDown;
        effectSetter.EOnRemoveAttackUp += OnRemoveAttackUp;
        effectSetter.EOnRemoveDefenseDown += OnRemoveDefenseDown;
        effectSetter.EOnRemoveDefenseUp += OnRemoveDefenseUp;
        effectSetter.EOnRemoveSpeedDown += OnRemoveSpeedDown;
        effectSetter.EOnRemoveSpeedUp += OnRemoveSpeedUp;
        effectSetter.EOnRemoveHealProhibitor += OnRemoveHealProhibitor;
        // The end of a move-and-attack prohibition is reported as a stun removal.
        effectSetter.EOnRemoveMoveAndAttackProhibitor += OnRemoveStun;

        effectSetter.EOnRemovePoisons += OnRemovePoisons;

        // This event and healthSetter's EOnGotTrueDamage each bind to whichever OnTrueDamage
        // overload matches their delegate's parameter list.
        effectSetter.EOnTrueDamage += OnTrueDamage;

        if (reflectorSetter!=null)
        {
            reflectorSetter.EOnDamageReflected += OnDamageReflected;
        }

        if (healthSetter != null)
        {
            healthSetter.EOnGotDamage += OnRawDamage;
        }

        if (levelSetter != null)
        {
            levelSetter.EOnPlayerLevelUp += OnLevelUp;
        }

        if (healthSetter != null)
        {
            healthSetter.EOnHealthZeroed += OnDie;
        }
    }

    /// <summary>
    /// If the effect opts into a special description, shows its description in its special colour
    /// at normal size. It then returns true so the calling handler stops. Otherwise it returns
    /// false and takes nothing from the pool. Handlers call it after their dontShowText check.
    /// </summary>
    public bool SpecialDescription(Effect effect)
    {
        if (effect.useSpecialDescription)
        {
            onUsage = textPooler.GetText();
            EOnTextCreate.Invoke(onUsage.SetTextData(effect.description, effect.specialColor, textNormalSize));
            return true;
        }
        return false;
    }

    /// <summary>
    /// The killer must have a PlayerProfileSetter, because the GetComponent result is used
    /// directly. A profile named Archer yields the text Killed by "Archer", with the quotes.
    /// </summary>
    public void OnDie(Player killerPlayer)
    {
        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Killed by \"" + killerPlayer.GetComponent<PlayerProfileSetter>().playerProfile.name + "\"", dieColor, textNormalSize));
    }

    public void OnLevelUp()
    {
        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Level Up!", levelUpColor, textNormalSize));
    }

    /// <summary>
    /// Shows the raw count with a suffix; for example, a count of 25 gives "25 Gold!".
    /// </summary>
    public void OnGoldGained(Countable gold)
    {
        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData(gold.count.ToString() + " Gold!", goldColor, textNormalSize));
    }

    public void OnDamage(EffectRunner effectRunner, Damager source, float damage, bool critical)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        // Dropping the sign makes negative damage display as positive. A value with a fractional
        // part gets one decimal in the current culture's format, so 12.34 shows as "12.3", while
        // 12 stays "12".
        positiveAmount = Mathf.Abs(damage);
        if(((int)positiveAmount) < positiveAmount)
            amountText = string.Format("{0:0.0}", positiveAmount);
        else
            amountText = positiveAmount.ToString();


        onUsage = textPooler.GetText();
        // A critical hit uses the big size and wraps the number, for example "Critical 12.3!".
        if(!critical)
            EOnTextCreate.Invoke(onUsage.SetTextData(amountText, damageColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Critical " + amountText + "!", criticalHitColor, textBigSize));
    }

    /// <summary>
    /// Unlike OnDamage, this prints the absolute value with plain ToString, so 12.345 shows all its
    /// digits. When useSpecialColor is set, the source's special colour replaces
    /// percentDamageColor.
    /// </summary>
    public void OnPercentDamage(EffectRunner effectRunner, Healer source, float damage)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(damage);
        amountText = positiveAmount.ToString();
        onUsage = textPooler.GetText();
        if(source.useSpecialColor)
            EOnTextCreate.Invoke(onUsage.SetTextData(amountText, source.specialColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData(amountText, percentDamageColor, textNormalSize));
    }

    /// <summary>
    /// The number shown is the source's constantHealAmount with its sign removed. Without a special
    /// colour it is drawn in percentDamageColor, not trueDamageColor.
    /// </summary>
    public void OnTrueDamage(EffectRunner effectRunner, Healer source)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(source.constantHealAmount);
        amountText = positiveAmount.ToString();
        onUsage = textPooler.GetText();
        if (source.useSpecialColor)
            EOnTextCreate.Invoke(onUsage.SetTextData(amountText, source.specialColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData(amountText, percentDamageColor, textNormalSize));
    }

    /// <summary>
    /// This overload has no dontShowText or special-description check, so every call shows the
    /// unsigned amount in trueDamageColor.
    /// </summary>
    public void OnTrueDamage(EffectRunner effectRunner, float damage)
    {
        positiveAmount = Mathf.Abs(damage);
        amountText = positiveAmount.ToString();
        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData(amountText, trueDamageColor, textNormalSize));
    }

    /// <summary>
    /// Uses the same one-decimal formatting as OnDamage. There is no source to filter on, so every
    /// call shows text in damageColor.
    /// </summary>
    public void OnRawDamage(float damage)
    {
        positiveAmount = Mathf.Abs(damage);

        if (((int)positiveAmount) < positiveAmount)
            amountText = string.Format("{0:0.0}", positiveAmount);
        else
            amountText = positiveAmount.ToString();

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData(amountText, damageColor, textNormalSize));
    }

    public void OnDamageDodged()
    {
        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Dodged!", dodgedColor, textBigSize));
    }

    /// <summary>
    /// For example, a reflected amount of 7.5 shows "Reflected 7.5!" at the big size.
    /// </summary>
    public void OnDamageReflected(float damage)
    {
        positiveAmount = Mathf.Abs(damage);
        if (((int)positiveAmount) < positiveAmount)
            amountText = string.Format("{0:0.0}", positiveAmount);
        else
            amountText = positiveAmount.ToString();

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Reflected " + amountText+"!", damageReflectColor, textBigSize));
    }

    /// <summary>
    /// Only an application shows text; a call with apply false returns at once. Each of the four
    /// poison types maps to its own label and colour field.
    /// </summary>
    public void OnPoison(EffectRunner effectRunner, Poisoner source, bool apply)
    {
        if (!apply)
            return;

        onUsage = textPooler.GetText();

        if(source.poisonType == PoisonType.Bleeding)
            EOnTextCreate.Invoke(onUsage.SetTextData("Bleeding!", bleeding, textNormalSize));
        else if(source.poisonType == PoisonType.Burning)
            EOnTextCreate.Invoke(onUsage.SetTextData("Burning!", burning, textNormalSize));
        else if (source.poisonType == PoisonType.Freezing)
            EOnTextCreate.Invoke(onUsage.SetTextData("Freezing!", freezing, textNormalSize));
        else if(source.poisonType== PoisonType.Poison)
            EOnTextCreate.Invoke(onUsage.SetTextData("Poisoned!", poison, textNormalSize));
    }

    /// <summary>
    /// amount is a fraction shown as a percentage. The whole-number test runs before scaling, so
    /// any magnitude below 1 takes the one-decimal branch: 0.25 becomes "25.0", giving "Heal Amount
    /// +%25.0", while 1 becomes "100". A negative amount is negated so the number prints unsigned.
    /// Zero takes the minus branch and uses debuffColor.
    /// </summary>
    public void OnHealRateChanged(EffectRunner effectRunner, Buff source, float amount, bool apply)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
        {
            if (amount > 0)
                amountText = string.Format("{0:0.0}", amount * 100);
            else
                amountText = string.Format("{0:0.0}", -amount * 100);
        }
        else
        {
            if (amount > 0)
                amountText = (amount * 100).ToString();
            else
                amountText = (-amount * 100).ToString();
        }

        onUsage = textPooler.GetText();
        if (amount > 0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Heal Amount +%" + amountText, buffColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Heal Amount -%" + amountText, debuffColor, textNormalSize));
    }

    /// <summary>
    /// Follows OnHealRateChanged's percentage formatting. For example, -0.1 becomes "Defense
    /// -%10.0" in debuffColor.
    /// </summary>
    public void OnDefenseRateChanged(EffectRunner effectRunner, Buff source, float amount, bool apply)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
        {
            if (amount > 0)
                amountText = string.Format("{0:0.0}", amount * 100);
            else
                amountText = string.Format("{0:0.0}", -amount * 100);
        }
        else
        {
            if (amount > 0)
                amountText = (amount * 100).ToString();
            else
                amountText = (-amount * 100).ToString();
        }

        onUsage = textPooler.GetText();
        if (amount > 0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Defense +%" + amountText, buffColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Defense -%" + amountText, debuffColor, textNormalSize));
    }

    /// <summary>
    /// Same percentage pattern; for example, 0.5 becomes "Attack +%50.0" in buffColor.
    /// </summary>
    public void OnAttackRateChanged(EffectRunner effectRunner, Buff source, float amount, bool apply)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
        {
            if (amount > 0)
                amountText = string.Format("{0:0.0}", amount * 100);
            else
                amountText = string.Format("{0:0.0}", -amount * 100);
        }
        else
        {
            if (amount > 0)
                amountText = (amount * 100).ToString();
            else
                amountText = (-amount * 100).ToString();
        }

        onUsage = textPooler.GetText();
        if (amount > 0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Attack +%" + amountText, buffColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Attack -%" + amountText, debuffColor, textNormalSize));
    }

    /// <summary>
    /// Same percentage pattern; for example, 2 passes the whole-number test and becomes "Speed
    /// +%200".
    /// </summary>
    public void OnSpeedRateChanged(EffectRunner effectRunner, Buff source, float amount, bool apply)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
        {
            if (amount > 0)
                amountText = string.Format("{0:0.0}", amount * 100);
            else
                amountText = string.Format("{0:0.0}", -amount * 100);
        }
        else
        {
            if (amount > 0)
                amountText = (amount * 100).ToString();
            else
                amountText = (-amount * 100).ToString();
        }

        onUsage = textPooler.GetText();
        if (amount > 0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Speed +%" + amountText, buffColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Speed -%" + amountText, debuffColor, textNormalSize));
    }

    /// <summary>
    /// amount is shown unscaled with its sign removed, so 10 gives "Cooldown +%10". A rise uses
    /// baseStatDownColor and a fall uses baseStatUpColor. Zero is shown as a fall.
    /// </summary>
    public void OnCooldownChanged(EffectRunner effectRunner, BaseStat source, float amount)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        onUsage = textPooler.GetText();
        amountText = Mathf.Abs(amount).ToString();

        if(amount>0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Cooldown +%" + amountText, baseStatDownColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Cooldown -%" + amountText, baseStatUpColor, textNormalSize));
    }

    /// <summary>
    /// Absolute stat change. The formatted number keeps its own sign, so only gains get an explicit
    /// "+": 3 gives "Defense +3", and -2.5 gives "Defense -2.5". Zero takes the loss branch and
    /// baseStatDownColor.
    /// </summary>
    public void OnBaseDefenseChanged(EffectRunner effectRunner, BaseStat source, float amount)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
            amountText = string.Format("{0:0.0}", amount);
        else
            amountText = amount.ToString();

        onUsage = textPooler.GetText();
        if (amount > 0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Defense +" + amountText, baseStatUpColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Defense " + amountText, baseStatDownColor, textNormalSize));
    }

    /// <summary>
    /// Same sign handling as OnBaseDefenseChanged, with the "Speed" label.
    /// </summary>
    public void OnBaseSpeedChanged(EffectRunner effectRunner, BaseStat source, float amount)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
            amountText = string.Format("{0:0.0}", amount);
        else
            amountText = amount.ToString();

        onUsage = textPooler.GetText();
        if (amount > 0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Speed +" + amountText, baseStatUpColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Speed " + amountText, baseStatDownColor, textNormalSize));
    }

    /// <summary>
    /// Same sign handling as OnBaseDefenseChanged, with the "Attack" label.
    /// </summary>
    public void OnBaseAttackChanged(EffectRunner effectRunner, BaseStat source, float amount)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
            amountText = string.Format("{0:0.0}", amount);
        else
            amountText = amount.ToString();

        onUsage = textPooler.GetText();
        if (amount > 0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Attack +" + amountText, baseStatUpColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Attack " + amountText, baseStatDownColor, textNormalSize));
    }

    /// <summary>
    /// Same sign handling as OnBaseDefenseChanged; for example, 20 gives "Base HP +20".
    /// </summary>
    public void OnBaseHealthChanged(EffectRunner effectRunner, BaseStat source, float amount)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
            amountText = string.Format("{0:0.0}", amount);
        else
            amountText = amount.ToString();

        onUsage = textPooler.GetText();
        if (amount > 0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Base HP +" + amountText, baseStatUpColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Base HP " + amountText, baseStatDownColor, textNormalSize));
    }

    /// <summary>
    /// A fraction shown as a percentage, like the rate handlers, but coloured with the base-stat
    /// colours. For example, 0.05 gives "Critical Chance +%5.0".
    /// </summary>
    public void OnCriticalChanceChanged(EffectRunner effectRunner, BaseStat source, float amount)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
        {
            if (amount > 0)
                amountText = string.Format("{0:0.0}", amount * 100);
            else
                amountText = string.Format("{0:0.0}", -amount * 100);
        }
        else
        {
            if (amount > 0)
                amountText = (amount * 100).ToString();
            else
                amountText = (-amount * 100).ToString();
        }

        onUsage = textPooler.GetText();
        if (amount > 0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Critical Chance +%" + amountText, baseStatUpColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Critical Chance -%" + amountText, baseStatDownColor, textNormalSize));
    }

    /// <summary>
    /// Same percentage pattern as OnCriticalChanceChanged.
    /// </summary>
    public void OnCriticalDamageChanged(EffectRunner effectRunner, BaseStat source, float amount)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
        {
            if (amount > 0)
                amountText = string.Format("{0:0.0}", amount * 100);
            else
                amountText = string.Format("{0:0.0}", -amount * 100);
        }
        else
        {
            if (amount > 0)
                amountText = (amount * 100).ToString();
            else
                amountText = (-amount * 100).ToString();
        }

        onUsage = textPooler.GetText();
        if (amount > 0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Critical Damage +%" + amountText, baseStatUpColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Critical Damage -%" + amountText, baseStatDownColor, textNormalSize));
    }

    /// <summary>
    /// Same percentage pattern as OnCriticalChanceChanged.
    /// </summary>
    public void OnDodgeChanceChanged(EffectRunner effectRunner, BaseStat source, float amount)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
        {
            if (amount > 0)
                amountText = string.Format("{0:0.0}", amount * 100);
            else
                amountText = string.Format("{0:0.0}", -amount * 100);
        }
        else
        {
            if (amount > 0)
                amountText = (amount * 100).ToString();
            else
                amountText = (-amount * 100).ToString();
        }

        onUsage = textPooler.GetText();
        if (amount > 0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Dodge Chance +%" + amountText, baseStatUpColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Dodge Chance -%" + amountText, baseStatDownColor, textNormalSize));
    }

    /// <summary>
    /// Same percentage pattern as OnCriticalChanceChanged.
    /// </summary>
    public void OnHealthStealChanged(EffectRunner effectRunner, BaseStat source, float amount)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
        {
            if (amount > 0)
                amountText = string.Format("{0:0.0}", amount * 100);
            else
                amountText = string.Format("{0:0.0}", -amount * 100);
        }
        else
        {
            if (amount > 0)
                amountText = (amount * 100).ToString();
            else
                amountText = (-amount * 100).ToString();
        }

        onUsage = textPooler.GetText();
        if (amount > 0)
            EOnTextCreate.Invoke(onUsage.SetTextData("Health Steal +%" + amountText, baseStatUpColor, textNormalSize));
        else
            EOnTextCreate.Invoke(onUsage.SetTextData("Health Steal -%" + amountText, baseStatDownColor, textNormalSize));
    }

    /// <summary>
    /// The number comes from source.constantHealAmount. The whole-number test uses its absolute
    /// value, but the printed value keeps its sign, so 4.26 shows "4.3" and -4.26 shows "-4.3".
    /// </summary>
    public void OnHeal(EffectRunner effectRunner, Healer source, float amount)
    {
        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        positiveAmount = Mathf.Abs(source.constantHealAmount);

        if (((int)positiveAmount) < positiveAmount)
            amountText = string.Format("{0:0.0}", source.constantHealAmount);
        else
            amountText = source.constantHealAmount.ToString();

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData(amountText, healColor, textNormalSize));
    }

    /// <summary>
    /// Has no source filtering. It prints amount with one decimal when it has a fractional part, so
    /// 3.5 gives "3.5" and 3 gives "3".
    /// </summary>
    public void OnHeal(float amount)
    {
        positiveAmount = Mathf.Abs(amount);

        if (((int)positiveAmount) < positiveAmount)
            amountText = string.Format("{0:0.0}", amount);
        else
            amountText = amount.ToString();

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData(amountText, healColor, textNormalSize));
    }

    /// <summary>
    /// Only a stun being applied (value true) shows text. That check comes before the dontShowText
    /// and special-description checks.
    /// </summary>
    public void OnStun(EffectRunner effectRunner, Stunner source, bool value)
    {
        if (!value)
            return;

        if (source.dontShowText)
            return;

        if (SpecialDescription(source))
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Stunned!", prohibitionColor.color, textNormalSize));
    }

    /// <summary>
    /// A false flag suppresses the message; true shows "Silence!" at the big size.
    /// </summary>
    public void OnAttackProhibition(bool createText)
    {
        if (!createText)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Silence!", prohibitionColor.color, textBigSize));
    }

    /// <summary>
    /// A false flag suppresses the message; true shows "Can't Move!" at the big size.
    /// </summary>
    public void OnMoveProhbition(bool createText)
    {
        if (!createText)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Can't Move!", prohibitionColor.color, textBigSize));
    }

    /// <summary>
    /// Only a true value shows "Can't Heal!" at the big size.
    /// </summary>
    public void OnHealProhibition(bool value)
    {
        if (!value)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Can't Heal!", prohibitionColor.color, textBigSize));
    }

    /// <summary>
    /// The remover handlers filter on the running effect's dontShowText flag and do not call
    /// SpecialDescription. Removing debuffs uses removerColorPositive.
    /// </summary>
    public void OnRemoveAttackDown(EffectRunner effectRunner)
    {
        if (effectRunner.effect.dontShowText)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Remove Attack Debuffs", removerColorPositive.color, textNormalSize));
    }

    /// <summary>
    /// Removing buffs uses removerColorNegative.
    /// </summary>
    public void OnRemoveAttackUp(EffectRunner effectRunner)
    {
        if (effectRunner.effect.dontShowText)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Remove Attack Buffs", removerColorNegative.color, textNormalSize));
    }

    public void OnRemoveDefenseDown(EffectRunner effectRunner)
    {
        if (effectRunner.effect.dontShowText)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Remove Defense Debuffs", removerColorPositive.color, textNormalSize));
    }

    public void OnRemoveDefenseUp(EffectRunner effectRunner)
    {
        if (effectRunner.effect.dontShowText)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Remove Defense Buffs", removerColorNegative.color, textNormalSize));
    }

    public void OnRemoveSpeedDown(EffectRunner effectRunner)
    {
        if (effectRunner.effect.dontShowText)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Remove Speed Debuffs", removerColorPositive.color, textNormalSize));
    }

    public void OnRemoveSpeedUp(EffectRunner effectRunner)
    {
        if (effectRunner.effect.dontShowText)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Remove Speed Buffs", removerColorNegative.color, textNormalSize));
    }

    public void OnRemoveHealDown(EffectRunner effectRunner)
    {
        if (effectRunner.effect.dontShowText)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Remove Heal Debuffs", removerColorPositive.color, textNormalSize));
    }

    public void OnRemoveHealUp(EffectRunner effectRunner)
    {
        if (effectRunner.effect.dontShowText)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Remove Heal Buffs", removerColorNegative.color, textNormalSize));
    }

    public void OnRemoveStun(EffectRunner effectRunner)
    {
        if (effectRunner.effect.dontShowText)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Remove Stun", removerColorPositive.color, textNormalSize));
    }

    public void OnRemoveHealProhibitor(EffectRunner effectRunner)
    {
        if (effectRunner.effect.dontShowText)
            return;

        onUsage = textPooler.GetText();
        EOnTextCreate.Invoke(onUsage.SetTextData("Remove Heal Prohibitors", removerColorPositive.color, textNormalSize));
    }

    /// <summary>
    /// The poison type selects one of four labels, all shown in removerColorPositive. Any other
    /// value shows nothing.
    /// </summary>
    public void OnRemovePoisons(EffectRunner effectRunner, PoisonType poisonType)
    {
        if (effectRunner.effect.dontShowText)
            return;

        onUsage = textPooler.GetText();

        if (poisonType == PoisonType.Bleeding)
            EOnTextCreate.Invoke(onUsage.SetTextData("Remove Bleeding", removerColorPositive.color, textNormalSize));
        else if (poisonType == PoisonType.Burning)
            EOnTextCreate.Invoke(onUsage.SetTextData("Remove Burning", removerColorPositive.color, textNormalSize));
        else if (poisonType == PoisonType.Freezing)
            EOnTextCreate.Invoke(onUsage.SetTextData("Remove Freezing", removerColorPositive.color, textNormalSize));
        else if(poisonType == PoisonType.Poison)
            EOnTextCreate.Invoke(onUsage.SetTextData("Remove Poison", removerColorPositive.color, textNormalSize));
    }
}
