/*
 * Holds one stat modifier whose value is a chain of text operands, folded left to right into int,
 * float, ulong or BigInteger on request and cached per type. NumericOperation stores one operand
 * as a string together with the operation that joins it to the running value, and parses the
 * string again each time it is read. The factor's own CalculationType plays no part in that fold;
 * StatValidater reads it through GetCalcType to apply the folded value to a stat's base. The stat
 * type, origin system and optional id tag the factor so the validator can filter it and remove it.
 */
using System;
using UnityEngine;
using Keiwando.BigInteger;

// 원거리 연산을 위한, 팩터 연산 객체
public class StatFactor
{


    /// <summary>
    /// Stays empty for the constructors that take no id; the id-based ClearFactors matches against
    /// this value with string.Equals.
    /// </summary>
    private string UniqueId = string.Empty;

    private StatType TargetStatType;

    private CalculationType CalculType;

    private OriginSystemType SystemTypeOriginated;

    /// <summary>
    /// The array reference passed in is kept as is. Element 0 seeds every fold, and its own
    /// operation type is never read.
    /// </summary>
    private NumericOperation[] numOperationList;

    /// <summary>
    /// Each answer is filled once by its CalculateAs method and then served from this cache while
    /// the matching IsDone flag is true.
    /// </summary>
    private int intAnswer;

    private float floatAnswer;

    private ulong ulongAnswer;

    private BigInteger bigIntAnswer = 0;

    private bool IsDone_Int;

    private bool IsDone_Float;

    private bool IsDone_Ulong;

    private bool IsDone_BigInt;

    /// <summary>
    /// Takes the operands as params. An empty list throws after the fields are already set, and a
    /// null array throws NullReferenceException at the Length check.
    /// </summary>
    public StatFactor(StatType statType, OriginSystemType origin, CalculationType calcType, params NumericOperation[] numerics)
    {

        this.TargetStatType = statType;

        this.SystemTypeOriginated = origin;

        this.CalculType = calcType;

        this.numOperationList = numerics;

        if (numerics.Length == 0)
        {
            throw new Exception("NeedNumericOperationException");
        }
    }

    /// <summary>
    /// Takes the operands as an explicit array rather than as params, with the same empty-array
    /// check.
    /// </summary>
    public StatFactor(StatType statType, OriginSystemType origin, CalculationType calcType, NumericOperation[] numerics, bool doNothingbool)
    {

        this.TargetStatType = statType;
        this.SystemTypeOriginated = origin;
        this.CalculType = calcType;

        this.numOperationList = numerics;

        if (numerics.Length == 0)
        {
            throw new Exception("NeedNumericOperationException");
        }
    }

    /// <summary>
    /// Id-tagged variant; the id lets the id-based ClearFactors remove just this factor from its
    /// origin.
    /// </summary>
    public StatFactor(string id ,StatType statType,  OriginSystemType origin, CalculationType calcType, params NumericOperation[] numerics)
    {
        this.UniqueId = id;

        this.TargetStatType = statType;

        this.SystemTypeOriginated = origin;

        this.CalculType = calcType;

        this.numOperationList = numerics;


        if (numerics.Length == 0)
        {
            throw new Exception("NeedNumericOperationException");
        }
    }


    public StatFactor(string id, StatType statType, OriginSystemType origin, CalculationType calcType, NumericOperation[] numerics, bool doNothingbool)
    {
        this.UniqueId = id;

        this.TargetStatType = statType;

        this.SystemTypeOriginated = origin;

        this.CalculType = calcType;

        this.numOperationList = numerics;


        if (numerics.Length == 0)
        {
            throw new Exception("NeedNumericOperationException");
        }
    }

    /// <summary>
    /// Folds the operands in array order: it starts from element 0's value, then applies each later
    /// element with that element's own operation. Example: "100", then Add "20", then Divide "7"
    /// gives (100+20)/7 = 17, because integer division truncates. Any other operation type throws,
    /// and a zero divisor throws DivideByZeroException.
    /// </summary>
    public void CalculateAsInt()
    {
        int result = this.numOperationList[0].Get<int>();



        for (int n = 1, nMax = this.numOperationList.Length; n < nMax; n++)
        {

            var nextNumOperator = this.numOperationList[n];
            var calType = nextNumOperator.GetCalType();

            if (calType == CalculationType.AddCalculation)
            {
                result += nextNumOperator.Get<int>();

            }
            else if (calType == CalculationType.SubtractCalculation)
            {
                result -= nextNumOperator.Get<int>();
            }
            else if (calType == CalculationType.DivideCalculation)
            {
                result /= nextNumOperator.Get<int>();

            }
            else
            {
                throw new Exception("NotDefinedCalculationException : " + calType);
            }
        }


        this.intAnswer = result;

        this.IsDone_Int = true;
    }

    /// <summary>
    /// Same fold in float. Division by zero yields infinity or NaN instead of throwing, and each
    /// operand is parsed with float.Parse under the current culture.
    /// </summary>
    public void CalculateAsFloat()
    {
        float result = this.numOperationList[0].Get<float>();



        for (int n = 1, nMax = this.numOperationList.Length; n < nMax; n++)
        {

            var nextNumOperator = this.numOperationList[n];
            var calType = nextNumOperator.GetCalType();

            if (calType == CalculationType.AddCalculation)
            {
                result += nextNumOperator.Get<float>();

            }
            else if (calType == CalculationType.SubtractCalculation)
            {
                result -= nextNumOperator.Get<float>();
            }
            else if (calType == CalculationType.DivideCalculation)
            {
                result /= nextNumOperator.Get<float>();

            }
            else
            {
                throw new Exception("NotDefinedCalculationException : " + calType);
            }
        }


        this.floatAnswer = result;

        this.IsDone_Float = true;
    }


    /// <summary>
    /// Same fold in ulong; operand text with a minus sign makes ulong.Parse throw
    /// OverflowException.
    /// </summary>
    public void CalculateAsUlong()
    {
        ulong result = this.numOperationList[0].Get<ulong>();


        for (int n = 1, nMax = this.numOperationList.Length; n < nMax; n++)
        {

            var nextNumOperator = this.numOperationList[n];
            var calType = nextNumOperator.GetCalType();


            if (calType == CalculationType.AddCalculation)
            {
                result += nextNumOperator.Get<ulong>();

            }
            else if (calType == CalculationType.SubtractCalculation)
            {
                result -= nextNumOperator.Get<ulong>();
            }
            else if (calType == CalculationType.DivideCalculation)
            {
                result /= nextNumOperator.Get<ulong>();

            }
            else
            {
                throw new Exception("NotDefinedCalculationException : " + calType);
            }
        }


        this.ulongAnswer = result;

        this.IsDone_Ulong = true;

    }

    /// <summary>
    /// BigInteger로 값을 출력합니다.
    /// </summary>
    public void CalculateAsBigInt()
    {
        // Same fold with BigInteger; each operand goes through Get<BigInteger>, which picks its
        // parse path by string length.
        BigInteger result = this.numOperationList[0].Get<BigInteger>();

        for (int n = 1, nMax = this.numOperationList.Length; n < nMax; n++)
        {

            var nextNumOperator = this.numOperationList[n];
            var calType = nextNumOperator.GetCalType();


            if (calType == CalculationType.AddCalculation)
            {
                result += nextNumOperator.Get<BigInteger>();

            }
            else if (calType == CalculationType.SubtractCalculation)
            {
                result -= nextNumOperator.Get<BigInteger>();
            }
            else if (calType == CalculationType.DivideCalculation)
            {
                result /= nextNumOperator.Get<BigInteger>();

            }
            else
            {
                throw new Exception("NotDefinedCalculationException : " + calType);
            }
        }


        this.bigIntAnswer = result;

        this.IsDone_BigInt = true;

    }



    /// <summary>
    /// Dispatches on typeof(T) and runs the matching CalculateAs method only on the first request
    /// for that type. The (T)(object) cast boxes and unboxes the cached value, and it succeeds
    /// because T was just checked to be exactly that type. Any other T throws.
    /// </summary>
    public T GetValue<T>()
    {
        if (typeof(T) == typeof(int))
        {
            if (!IsDone_Int)
            {
                CalculateAsInt();
            }

            return (T) (object) intAnswer;
        }

        if (typeof(T) == typeof(float))
        {
            if (!IsDone_Float)
            {
                CalculateAsFloat();
            }

            return (T)(object)floatAnswer;
        }

        if (typeof(T) == typeof(ulong))
        {
            if (!IsDone_Ulong)
            {
                CalculateAsUlong();
            }

            return (T)(object)ulongAnswer;
        }

        if (typeof(T) == typeof(BigInteger))
        {
            if (!IsDone_BigInt)
            {
                CalculateAsBigInt();
            }

            return (T)(object)bigIntAnswer;
        }


        throw new Exception("NotMathcedValueType : " + typeof(T).Name);

    }



    /// <summary>
    /// The factor-level operation StatValidater uses to apply this factor's folded value to the
    /// stat's running result; it is distinct from the per-operand operations.
    /// </summary>
    public CalculationType GetCalcType()
    {
        return this.CalculType;
    }

    public StatType GetStatType()
    {
        return this.TargetStatType;
    }

    public OriginSystemType GetOriginSystemType()
    {
        return this.SystemTypeOriginated;
    }

    public string GetUniqueId()
    {
        return UniqueId;
    }

}




/// <summary>
/// Value type, so a default instance holds a null string, and Get then throws.
/// </summary>
public struct NumericOperation
{
    string value;

    CalculationType calculationType;

    public CalculationType GetCalType()
    {

        return this.calculationType;
    }

    /// <summary>
    /// Assigns both fields and returns a copy of the struct, so new NumericOperation().Set(...)
    /// works as a one-line initializer; callers must keep the returned value.
    /// </summary>
    public NumericOperation Set(string valueInput, CalculationType calcType)
    {
        this.value = valueInput;

        this.calculationType = calcType;

        return this;
    }

    /// <summary>
    /// Parses the stored text on every call; nothing is cached at this level.
    /// </summary>
    public T Get<T>()
    {

        if (typeof(T) == typeof(int))
        {
            return (T)(object)int.Parse(this.value);
        }

        if (typeof(T) == typeof(float))
        {
            return (T)(object)float.Parse(this.value);
        }

        if (typeof(T) == typeof(ulong))
        {
            return (T)(object)ulong.Parse(this.value);
        }

        if (typeof(T) == typeof(BigInteger))
        {

            // Strings of three or more characters go to the BigInteger string constructor. One- or
            // two-character strings go through int.Parse and are then converted: "150" takes the
            // first path, while "99" or "-5" takes the second.
            if (value.Length > 2)
            {
                return (T)(object)new BigInteger(value);
            }
            else
            {
                return (T)(object)new BigInteger(int.Parse(value));
            }


        }

        throw new Exception("NotMathcedValueType : " + typeof(T).Name);

    }

}
