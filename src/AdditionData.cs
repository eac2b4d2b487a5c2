/// <summary>
/// Attribute bonuses (star souls); new AdditionData() is no bonus and + adds them up.
/// </summary>
public class AdditionData
{
    public int tAtk;
    public int tDef;
    public int tHp;

    public static AdditionData operator +(AdditionData a, AdditionData b)
    {
        AdditionData sum = new AdditionData();
        sum.tAtk = a.tAtk + b.tAtk;
        sum.tDef = a.tDef + b.tDef;
        sum.tHp = a.tHp + b.tHp;
        return sum;
    }
}
