/// <summary>
/// Holds a public integer A, which Haha sets to 1.
/// </summary>
public class Test
{

    public int A;

    public void Haha(string[] array)
    {
        A = 1;
    }
}
