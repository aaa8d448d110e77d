/*
 * Keeps a singleton registry of StatFactor objects gathered from the sword subsystems and uses it
 * to turn a stat's raw value into its modified value. OnChangeOrigin first removes the factors of
 * one origin, or of one id within it, then re-collects them from EpicSwordManager and marks each
 * touched stat as unsynced. When a stat is unsynced or its input has changed, the
 * GetValidatedResult overloads and GetValidatedIncrement reset that stat's calculator to the input
 * and apply every matching factor in list order. Otherwise they return the cached result.
 * GetNumTypeOfStat decides which calculator each stat gets, and therefore which overload the
 * caller must use.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Keiwando.BigInteger;

public class StatValidater
{

    /// <summary>
    /// Created and initialised on the first Instance access. The public constructor does not run
    /// Init, so an instance built directly starts with empty maps.
    /// </summary>
    private static StatValidater instance;
    /// <summary>
    /// Factors from every origin in insertion order; that order is also the order in which factors
    /// are applied to a stat.
    /// </summary>
    List<StatFactor> CurrentFactorList = new List<StatFactor>();
    /// <summary>
    /// False means the stat's cached calculator result must be recomputed on the next lookup; Init
    /// gives every StatType an entry.
    /// </summary>
    Dictionary<StatType, bool> IsStatFactorSync = new Dictionary<StatType, bool>();
    /// <summary>
    /// Maps each StatType to one calculator chosen by GetNumTypeOfStat. Lookups cast with as, which
    /// gives null when the caller's overload does not match the stat's number type.
    /// </summary>
    Hashtable CalculatorSet = new Hashtable();

    public StatValidater()
    {

    }

    public static StatValidater Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StatValidater();
                instance.Init();

            }

            return instance;
        }
    }

    /// <summary>
    /// 들어온 OriginSystem에 해당하는 return 한다.
    /// </summary>
    /// <param name="originSystemType"></param>
    /// <returns></returns>
    List<StatFactor> GetFactors(OriginSystemType originSystemType)
    {
        // Returns a new list, so callers can remove from CurrentFactorList while iterating the
        // result.
        List<StatFactor> filteredFactorList = new List<StatFactor>();

        foreach (var factor in this.CurrentFactorList)
        {
            if (factor.GetOriginSystemType() == originSystemType)
            {
                filteredFactorList.Add(factor);
            }
        }
        return filteredFactorList;
    }

    /// <summary>
    /// 들어온 StatType에 해당하는 Factor의 List를 return 한다.
    /// </summary>
    /// <param name="statType"></param>
    /// <returns></returns>
    List<StatFactor> GetFactors(StatType statType)
    {
        // Same filter by StatType; the result keeps CurrentFactorList order, which fixes the order
        // in which factors are applied.
        List<StatFactor> filteredFactorList = new List<StatFactor>();

        foreach (var factor in this.CurrentFactorList)
        {
            if (factor.GetStatType() == statType)
            {
                filteredFactorList.Add(factor);
            }
        }
        return filteredFactorList;
    }


    /// <summary>
    /// Runs once from Instance. It registers every StatType as unsynced and gives it a fresh
    /// calculator, so a StatType missing from GetNumTypeOfStat makes Init, and with it the first
    /// Instance access, throw.
    /// </summary>
    private void Init()
    {
        // 모든 스텟의 근원 타입을 생성한다 .
        var allStatTypeList = (StatType[])Enum.GetValues(typeof(StatType));

        foreach (var eachStatType in allStatTypeList)
        {
            IsStatFactorSync.Add(eachStatType, false);


            switch (GetNumTypeOfStat(eachStatType))
            {

                case NumberDataType.Int:
                    CalculatorSet.Add(eachStatType, new IntCalculator());
                    break;
                case NumberDataType.Ulong:
                    CalculatorSet.Add(eachStatType, new UlongCalculator());
                    break;
                case NumberDataType.Float:
                    CalculatorSet.Add(eachStatType, new FloatCalculator());
                    break;
                case NumberDataType.BigInteger:
                    CalculatorSet.Add(eachStatType, new BigIntegerCalculator());
                    break;
                default:
                    throw new Exception(" 그런 스탯 타입은 아직 넘버데이터 타입이 정의 안된거 같아 : " + eachStatType);

            }

        }
    }



    // 최종 계산 결과물을 조회한다 ! 스탯 변경 옵저버가 호출함 ! 
    public BigInteger GetValidatedResult(StatType targetStatType, BigInteger inputValue)
    {
        // Stats absent from the map pass through unchanged.
        if (!this.IsStatFactorSync.ContainsKey(targetStatType))
        {
            return inputValue;
        }

        // True while the stat's flag is false, which is the state left after a factor for this
        // stat was added or removed.
        var imNeedSync = !this.IsStatFactorSync[targetStatType];

        // Only valid for stats that GetNumTypeOfStat maps to BigInteger; for any other stat the
        // cast yields null and the next access throws NullReferenceException.
        var statCalculatorBigInt = this.CalculatorSet[targetStatType] as BigIntegerCalculator;

        // 아예 동기화 하고 이전부터 계산해온 것 이라면 
        if (imNeedSync || statCalculatorBigInt.Base != inputValue)
        {
            // 우선 최대한 스택 쌓일 모든 것을 고려해서 기본 베이스를 재설정한다. 
            statCalculatorBigInt.SetBase(inputValue);

            var currentFactorList = this.GetFactors(targetStatType);

            // SetBase has already reset Result to the input, so with no factors Result also equals
            // the input.
            if (currentFactorList.Count == 0)
            {
                return inputValue;
            }

            // Each factor contributes its own folded BigInteger through its factor-level
            // operation, in list order. Example: input 100 with Add 20 then Divide 2 gives
            // (100+20)/2 = 60; with the order reversed it gives 100/2+20 = 70.
            foreach (var eachFactor in currentFactorList)
            {
                statCalculatorBigInt.Add(eachFactor.GetCalcType(), eachFactor.GetValue<BigInteger>());
            }

            return statCalculatorBigInt.Result;

        }
        else
        {
            // Reaching this point means the flag is true and the input equals the stored base. A
            // Result of 0 is taken as nothing computed, and the input is returned instead.
            if (statCalculatorBigInt.Result == 0)
            {

                return inputValue;
            }
            else
            {
                Debug.Log(" -------- debug -------");
                Debug.Log(" --------" + targetStatType.ToString() + " -------");
                Debug.Log(" -------- In : " + inputValue + " -------");
                Debug.Log(" -------- Out: " + statCalculatorBigInt.Result + " -------");
                return statCalculatorBigInt.Result;
            }

        }
    }

    /// <summary>
    /// 스탯 팩터에 의한 증감하는 값을 리턴한다 
    /// </summary>
    /// <param name="targetStatType"></param>
    /// <param name="inputValue"></param>
    /// <returns></returns>
    public BigInteger GetValidatedIncrement(StatType targetStatType, BigInteger inputValue)
    {
        // Stats absent from the map contribute no change.
        if (!this.IsStatFactorSync.ContainsKey(targetStatType))
        {
            return new BigInteger(0);
        }

        var imNeedSync = !this.IsStatFactorSync[targetStatType];

        var statCalculatorBigInt = this.CalculatorSet[targetStatType] as BigIntegerCalculator;

        Debug.Log(" -------- debug -------");
        Debug.Log(" --------" + targetStatType.ToString() + " -------");
        Debug.Log(" -------- In : " + inputValue + " -------");
        Debug.Log(" -------- Out: " + statCalculatorBigInt.Result + " -------");



        // 아예 동기화 하고 이전부터 계산해온 것 이라면 
        if (imNeedSync || statCalculatorBigInt.Base != inputValue)
        {
            // 우선 최대한 스택 쌓일 모든 것을 고려해서 기본 베이스를 재설정한다. 
            statCalculatorBigInt.SetBase(inputValue);

            // Runs the same recompute as GetValidatedResult on the same calculator, so a call to
            // either one refreshes the Base and Result the other will see.
            var currentFactorList = this.GetFactors(targetStatType);

            if (currentFactorList.Count == 0)
            {
                return new BigInteger(0);
            }

            foreach (var eachFactor in currentFactorList)
            {
                Debug.Log(eachFactor.GetValue<BigInteger>() + "," + eachFactor.GetCalcType());
                statCalculatorBigInt.Add(eachFactor.GetCalcType(), eachFactor.GetValue<BigInteger>());
            }

            Debug.Log("answer : " + statCalculatorBigInt.Result);

            // Result minus Base. Example: base 100 with Add 20 then Divide 2 gives Result 60 and
            // an increment of -40.
            return statCalculatorBigInt.Increment;

        }
        else
        {
            Debug.Log(" -------- debug -------");
            Debug.Log(" --------" + targetStatType.ToString() + " -------");
            Debug.Log(" -------- In : " + inputValue + " -------");
            Debug.Log(" -------- Out: " + statCalculatorBigInt.Result + " -------");

            if (statCalculatorBigInt.Result == 0)
            {
                // 계산된 result가 없으므로
                return new BigInteger(0);
            }
            else
            {


                // The cached path returns the increment from the last recompute made for this same
                // base.
                return statCalculatorBigInt.Increment;
            }

        }
    }

    // 최종 계산 결과물을 조회한다 ! 스탯 변경 옵저버가 호출함 ! 
    public int GetValidatedResult(StatType targetStatType, int inputValue)
    {



        if (!this.IsStatFactorSync.ContainsKey(targetStatType))
        {
            return inputValue;
        }

        var imNeedSync = !this.IsStatFactorSync[targetStatType];

        // Unlike the BigInteger overload, this checks the factor list before touching the
        // calculator, so an empty list returns the input without resetting the stored base.
        var currentFactorList = this.GetFactors(targetStatType);

        if (currentFactorList.Count == 0)
        {
            return inputValue;
        }


        // Valid only for stats mapped to Int; any other stat gives null here.
        var statCalculatorInt = this.CalculatorSet[targetStatType] as IntCalculator;


        // 아예 동기화 하고 이전부터 계산해온 것 이라면 
        if (imNeedSync || statCalculatorInt.Base != inputValue)
        {

            // 우선 최대한 스택 쌓일 모든 것을 고려해서 기본 베이스를 재설정한다. 
            statCalculatorInt.SetBase(inputValue);

            foreach (var eachFactor in currentFactorList)
            {

                Debug.Log(eachFactor.GetValue<int>() + "," + eachFactor.GetCalcType());

                // Integer folding truncates: input 10 with a single factor Divide 3 gives 3.
                statCalculatorInt.Add(eachFactor.GetCalcType(), eachFactor.GetValue<int>());
            }

            Debug.Log(" -------- debug 0-------" + statCalculatorInt.Result);

            return statCalculatorInt.Result;

        }
        else
        {

            Debug.Log(" -------- debug 0-------" + statCalculatorInt.Result);

            // A Result of 0 is taken as nothing computed, and the input is returned instead.
            if (statCalculatorInt.Result == 0)
            {

                return inputValue;
            }
            else
            {
                Debug.Log(" -------- debug -------");
                Debug.Log(" --------" + targetStatType.ToString() + " -------");
                Debug.Log(" -------- In : " + inputValue + " -------");
                Debug.Log(" -------- Out: " + statCalculatorInt.Result + " -------");
                return statCalculatorInt.Result;
            }



        }
    }

    /// <summary>
    /// Same flow as the int overload, for stats whose calculator is a UlongCalculator.
    /// </summary>
    public ulong GetValidatedResult(StatType targetStatType, ulong inputValue)
    {

        if (!this.IsStatFactorSync.ContainsKey(targetStatType))
        {
            return inputValue;
        }

        var imNeedSync = !this.IsStatFactorSync[targetStatType];

        var currentFactorList = this.GetFactors(targetStatType);

        if (currentFactorList.Count == 0)
        {
            return inputValue;
        }

        var statCalculatorUlong = this.CalculatorSet[targetStatType] as UlongCalculator;


        // 아예 동기화 하고 이전부터 계산해온 것 이라면 
        if (imNeedSync || statCalculatorUlong.Base != inputValue)
        {
            // 우선 최대한 스택 쌓일 모든 것을 고려해서 기본 베이스를 재설정한다. 
            statCalculatorUlong.SetBase(inputValue);

            foreach (var eachFactor in currentFactorList)
            {
                statCalculatorUlong.Add(eachFactor.GetCalcType(), eachFactor.GetValue<ulong>());
            }

            return statCalculatorUlong.Result;

        }
        else
        {
            if (statCalculatorUlong.Result == 0)
            {

                return inputValue;
            }
            else
            {
                Debug.Log(" -------- debug -------");
                Debug.Log(" --------" + targetStatType.ToString() + " -------");
                Debug.Log(" -------- In : " + inputValue + " -------");
                Debug.Log(" -------- Out: " + statCalculatorUlong.Result + " -------");
                return statCalculatorUlong.Result;
            }


        }

    }

    /// <summary>
    /// Float counterpart. It skips the ContainsKey check and relies on Init having registered every
    /// StatType before the flag lookup below.
    /// </summary>
    public float GetValidatedResult(StatType targetStatType, float inputValue)
    {


        var currentFactorList = this.GetFactors(targetStatType);

        Debug.Log("해당 퍽에 영향을 받는 ( " + targetStatType + " ) 팩터의 갯수는 " + currentFactorList.Count);

        if (currentFactorList.Count == 0)
        {
            return inputValue;
        }

        var imNeedSync = !this.IsStatFactorSync[targetStatType];

        // Valid only for stats mapped to Float.
        var calculatorFloat = this.CalculatorSet[targetStatType] as FloatCalculator;

        // 아예 동기화 하고 이전부터 계산해온 것 이라면 

        if (imNeedSync || calculatorFloat.Base - inputValue > Mathf.Epsilon)
        {
            // Reached when the flag is false or when the stored base exceeds the input by more
            // than Mathf.Epsilon.
            calculatorFloat.SetBase(inputValue);

            foreach (var eachFactor in currentFactorList)
            {
                Debug.Log(" -------- debug -------" + eachFactor.GetCalcType());
                Debug.Log(" -------- debug -------" + eachFactor.GetValue<float>());
                // Example: input 1.5 with Add 0.5 then Divide 2 gives 1.0.
                calculatorFloat.Add(eachFactor.GetCalcType(), eachFactor.GetValue<float>());
            }

            return calculatorFloat.Result;

        }
        else
        {
            Debug.Log(" -------- Hi -------" + inputValue);

            // The exact comparison with 0 treats a zero Result as never computed.
            if (calculatorFloat.Result == 0)
            {

                return inputValue;
            }
            else
            {
                Debug.Log(" -------- debug -------");
                Debug.Log(" --------" + targetStatType.ToString() + " -------");
                Debug.Log(" -------- In : " + inputValue + " -------");
                Debug.Log(" -------- Out: " + calculatorFloat.Result + " -------");
                return calculatorFloat.Result;
            }

        }

    }

    /// <summary>
    /// Clear must run before collect. Collecting without clearing would append a second copy of
    /// each factor, and both copies would then be applied.
    /// </summary>
    public void OnChangeOrigin(OriginSystemType targetOriginSystemType)
    {
        Debug.Log(targetOriginSystemType + "시스템에서 변경 감지 . 스탯 적용 ");

        // 인위적인 동기화를 강제함 
        this.ClearFactors(targetOriginSystemType);

        // 전체 팩터 콜렉트 from Manager 
        this.CollectFactors(targetOriginSystemType);
    }



    /// <summary>
    /// Narrows the same clear-then-collect cycle to a single factor id within the origin.
    /// </summary>
    public void OnChangeOrigin(OriginSystemType targetOriginSystemType, string specific_factor_id)
    {
        this.ClearFactors(targetOriginSystemType, specific_factor_id);

        this.CollectFactors(targetOriginSystemType, specific_factor_id);
    }

    // 특정 원천 시스템에서 나온 팩터를 리스트에서 필터링 후 뺀다 
    void ClearFactors(OriginSystemType targetOriginSystemType, string specific_factor_id)
    {
        // Iterates a separate filtered list, so removing entries from CurrentFactorList inside the
        // loop does not break the enumeration. Every factor with a matching id is removed, and its
        // stat is marked unsynced.
        var filteredList = this.GetFactors(targetOriginSystemType);

        foreach (var factor in filteredList)
        {
            if (string.Equals(specific_factor_id, factor.GetUniqueId()))
            {
                if (factor.GetOriginSystemType() == targetOriginSystemType)
                {
                    this.IsStatFactorSync[factor.GetStatType()] = false;
                    this.CurrentFactorList.Remove(factor);
                }
            }
        }
    }

    void ClearFactors(OriginSystemType targetOriginSystemType)
    {
        var filteredList = this.GetFactors(targetOriginSystemType);

        foreach (var factor in filteredList)
        {
            this.IsStatFactorSync[factor.GetStatType()] = false;
            Debug.Log(" 기존 팫터 삭제 ");
            this.CurrentFactorList.Remove(factor);


            // After a perk factor is removed, its stat is passed to the perk handler's
            // CountPerkRelatedStat.
            if (factor.GetOriginSystemType() == OriginSystemType.EpicSword_EquipSwordPerk)
            {
                EpicSwordManager.instance.perkHandler.CountPerkRelatedStat(factor.GetStatType());
            }
        }


    }

    // 팩터 리스트를 초기화한다. 
    void ClearFactors()
    {
        // Marks every stat unsynced and drops all factors from every origin.
        var allStatTypeList = (StatType[])Enum.GetValues(typeof(StatType));
        foreach (var eachStatType in allStatTypeList)
        {
            this.IsStatFactorSync[eachStatType] = false;
        }

        this.CurrentFactorList.Clear();

    }






    void CollectFactors(OriginSystemType targetOriginSystemType, string specific_factor_id)
    {
        // Only EquipSword and Passive add factors here. Perk throws, and any other origin falls
        // through without collecting.
        switch (targetOriginSystemType)
        {
            case OriginSystemType.EpicSword_EquipSword:

                // 검 쪽의 팩터를 모으는 메소드를 로드한다. 
                var fieldStatFactor_Field = EpicSwordManager.instance.ExportCurSwordEquipStatFactor(StatType.Field_Atk);

                // Field_Atk is marked unsynced even when no factor comes back. A null Field_Atk
                // factor returns before Pvp_Atk is requested or marked.
                this.IsStatFactorSync[StatType.Field_Atk] = false;


                if (fieldStatFactor_Field == null)
                {
                    return;
                }

                this.CurrentFactorList.Add(fieldStatFactor_Field);

                var fieldStatFactor_pvp = EpicSwordManager.instance.ExportCurSwordEquipStatFactor(StatType.Pvp_Atk);

                this.IsStatFactorSync[StatType.Pvp_Atk] = false;

                if (fieldStatFactor_pvp == null)
                {
                    return;
                }

                this.CurrentFactorList.Add(fieldStatFactor_pvp);

                break;
            case OriginSystemType.EpicSword_Passive:

                var passiveFactor = EpicSwordManager.instance.ExportSwordPassiveStatFactor(specific_factor_id);

                // The stat comes from the returned factor, so a null export throws
                // NullReferenceException here.
                this.IsStatFactorSync[passiveFactor.GetStatType()] = false;

                this.CurrentFactorList.Add(passiveFactor);

                break;
            case OriginSystemType.EpicSword_EquipSwordPerk: // 이 부분은 리턴으로 밖에서 해준다  . 

                throw new Exception(" 퍽은 단독으로 스탯 팩터를 만들지 않음 !! ");
        }

    }

    // 어떤 서브 시스템에서 나온 Factor를 수집할지 고른다 . 
    void CollectFactors(OriginSystemType targetOriginSystemType)
    {
        // Gathers into a local list and appends it at the end; exporters that return null add
        // nothing.
        List<StatFactor> newFactorList = new List<StatFactor>();

        switch (targetOriginSystemType)
        {
            case OriginSystemType.EpicSword_EquipSword:
                // 검 쪽의 팩터를 모으는 메소드를 로드한다. 
                var fieldStatFactor_Field = EpicSwordManager.instance.ExportCurSwordEquipStatFactor(StatType.Field_Atk);

                var fieldStatFactor_pvp = EpicSwordManager.instance.ExportCurSwordEquipStatFactor(StatType.Pvp_Atk);


                // Unlike the id-based overload, a null factor for either attack stat is skipped
                // independently of the other.
                if(fieldStatFactor_Field != null)
                    newFactorList.Add(fieldStatFactor_Field);


                if (fieldStatFactor_pvp != null)
                    newFactorList.Add(fieldStatFactor_pvp);



                if (fieldStatFactor_Field != null)
                    this.IsStatFactorSync[fieldStatFactor_Field.GetStatType()] = false;

                if (fieldStatFactor_pvp != null)
                    this.IsStatFactorSync[fieldStatFactor_pvp.GetStatType()] = false;

                break;
            case OriginSystemType.EpicSword_Passive:

                newFactorList = EpicSwordManager.instance.ExportSwordPassiveStatFactors();

                // 모든 스탯 팩터에 대해서 동기화 걸어줍니다.
                foreach (var factor in newFactorList)
                {
                    this.IsStatFactorSync[factor.GetStatType()] = false;
                }

                break;
            case OriginSystemType.EpicSword_EquipSwordPerk:
                // This branch and the perk-buff branch append their factors without changing any
                // sync flag.
                newFactorList = EpicSwordManager.instance.ExportPerkStatFactor();
                break;
            case OriginSystemType.EpicSword_EquipSwordPerkBuff:
                newFactorList = EpicSwordManager.instance.perkHandler.effectTigger.buffHandler.ExportStatFactors();
                break;
        }

        if (newFactorList != null)
        {
            foreach (var factor in newFactorList)
            {
                this.CurrentFactorList.Add(factor);
            }
        }

    }

    void CollectFactors()
    {
        // Collects from each origin in enum order, so CurrentFactorList ends up grouped by origin
        // in that order, which in turn sets the order in which factors are applied.
        var originSystemTypes = (OriginSystemType[])Enum.GetValues(typeof(OriginSystemType));

        foreach (var originTypes in originSystemTypes)
        {
            this.CollectFactors(originTypes);
        }
    }





    /// <summary>
    /// Fixes each stat's number type. That choice picks the calculator in Init and tells callers
    /// which GetValidatedResult overload to use, or GetValidatedIncrement for BigInteger stats. Any
    /// unlisted stat throws.
    /// </summary>
    NumberDataType GetNumTypeOfStat(StatType statType)
    {
        switch (statType)
        {
            case StatType.Pvp_Atk:
                return NumberDataType.BigInteger;
            case StatType.Field_Atk:
                return NumberDataType.BigInteger;
            case StatType.Field_Crit_Chance:
                return NumberDataType.Float;
            case StatType.Field_Crit_Dmg:
                return NumberDataType.BigInteger;
            case StatType.Field_SoulAtk_Gauge_Charge:
                return NumberDataType.Float;
            case StatType.Field_SoulAtk_Dmg:
                return NumberDataType.BigInteger;
            case StatType.Field_AtkSpd_Potion_Time:
                return NumberDataType.Float;
            case StatType.Field_Speed_Potion_Time:
                return NumberDataType.Float;
            case StatType.Field_Ogre_Potion_Time:
                return NumberDataType.Float;
            case StatType.Field_Ogre_Potion_Eff:
                return NumberDataType.Int;
            case StatType.Field_Rebirth_Swordsmanship_Lv:
                return NumberDataType.Float;
            case StatType.Field_SwordmanShip_Cost:
                return NumberDataType.BigInteger;
            case StatType.Field_Swordsmanship_Dmg:
                return NumberDataType.BigInteger;
            case StatType.Field_Drop_Soul_X10_Chance:
                return NumberDataType.Float;
            case StatType.Field_Drop_Soul_X10_Mult:
                return NumberDataType.Int;
            case StatType.Field_Soul_Gain:
                return NumberDataType.BigInteger;
            case StatType.Field_Dash_Atk:
                return NumberDataType.Int;
            case StatType.Field_Dash_Crit_Chance:
                return NumberDataType.Float;
            case StatType.Field_Rp_Mult:
                return NumberDataType.BigInteger;
            case StatType.Field_Mob_Skip_V2:
                return NumberDataType.Float;
            case StatType.Field_Stage_Jump_Chance:
                return NumberDataType.Float;
            case StatType.Field_Bigsword_Cool:
                return NumberDataType.Float;
            case StatType.Field_Food_Dash_Time:
                return NumberDataType.Float;
            case StatType.Field_Bigsword_Dmg:
                return NumberDataType.BigInteger;
            case StatType.Field_Soulstrike_Cool:
                return NumberDataType.Float;
            case StatType.Field_Soulstrike_Dmg:
                return NumberDataType.BigInteger;
            case StatType.Field_Slashcut_Cool:
                return NumberDataType.Float;
            case StatType.Field_Slashcut_Dmg:
                return NumberDataType.BigInteger;
            case StatType.Field_Sonic_Cool:
                return NumberDataType.Float;
            case StatType.Field_Sonic_Dmg:
                return NumberDataType.BigInteger;
            case StatType.Field_Mob_Hp_Decrease:
                return NumberDataType.BigInteger;
            case StatType.Field_Timestop_Cool:
                return NumberDataType.Float;
            case StatType.Field_Timestop_Runtime:
                return NumberDataType.Float;
            case StatType.Field_Buff_Rush_Cool:
                return NumberDataType.Float;
            case StatType.Field_Buff_Rush_Time:
                return NumberDataType.Float;
            case StatType.Field_AtkSkill_Double:
                return NumberDataType.Int;
            default:
                throw new Exception("NotSupportException");
        }
    }

}


/// <summary>
/// Keeps one stat's base and folds factor values into Result the way StatFactor folds its operands:
/// Add adds, Subtract subtracts and Divide divides.
/// </summary>
public class StatCalculator<T>
{
    /// <summary>
    /// Last input passed to SetBase; the validator compares it with the next input to decide
    /// whether to recompute.
    /// </summary>
    public T Base;

    /// <summary>
    /// Running value: it starts at Base and changes with each Add.
    /// </summary>
    public T Result;

    /// <summary>
    /// The operators come from the subclasses because C# cannot apply + - / to an unconstrained
    /// type parameter.
    /// </summary>
    readonly Func<T, T, T> add;

    readonly Func<T, T, T> subtract;

    readonly Func<T, T, T> divide;

    protected StatCalculator(Func<T, T, T> add, Func<T, T, T> subtract, Func<T, T, T> divide)
    {
        this.add = add;
        this.subtract = subtract;
        this.divide = divide;
    }

    /// <summary>
    /// Must precede each sequence of Add calls; resetting Result here keeps a recompute from
    /// stacking on top of the previous one.
    /// </summary>
    public void SetBase(T value)
    {
        Base = value;
        Result = value;
    }

    /// <summary>
    /// Other CalculationType values throw and leave Result as it was.
    /// </summary>
    public void Add(CalculationType calType, T value)
    {
        if (calType == CalculationType.AddCalculation)
        {
            Result = add(Result, value);
        }
        else if (calType == CalculationType.SubtractCalculation)
        {
            Result = subtract(Result, value);
        }
        else if (calType == CalculationType.DivideCalculation)
        {
            Result = divide(Result, value);
        }
        else
        {
            throw new Exception("NotDefinedCalculationException : " + calType);
        }
    }
}

public class IntCalculator : StatCalculator<int>
{
    /// <summary>
    /// int division truncates toward zero and throws DivideByZeroException on a zero divisor.
    /// </summary>
    public IntCalculator() : base((a, b) => a + b, (a, b) => a - b, (a, b) => a / b) { }
}

public class UlongCalculator : StatCalculator<ulong>
{
    public UlongCalculator() : base((a, b) => a + b, (a, b) => a - b, (a, b) => a / b) { }
}

public class FloatCalculator : StatCalculator<float>
{
    /// <summary>
    /// Float division by zero gives infinity or NaN instead of throwing.
    /// </summary>
    public FloatCalculator() : base((a, b) => a + b, (a, b) => a - b, (a, b) => a / b) { }
}

public class BigIntegerCalculator : StatCalculator<BigInteger>
{
    public BigIntegerCalculator() : base((a, b) => a + b, (a, b) => a - b, (a, b) => a / b) { }

    // The change that the factors made to the base.
    public BigInteger Increment
    {
        get { return Result - Base; }
    }
}
