/// <summary>
/// Compares two ints by an operator string; any string other than "!=", "&lt;=", "&gt;=", "&lt;"
/// and "&gt;", such as "=", tests equality.
/// </summary>
public class OperatorCriteria
{
    public bool StringOperate(string op, int a, int b)
    {
        if (op == "!=")
        {
            return a != b;
        }
        if (op == "<=")
        {
            return a <= b;
        }
        if (op == ">=")
        {
            return a >= b;
        }
        if (op == "<")
        {
            return a < b;
        }
        if (op == ">")
        {
            return a > b;
        }
        return a == b;
    }
}
