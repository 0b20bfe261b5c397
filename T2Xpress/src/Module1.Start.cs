using System;

internal partial class Module1
{
    /// <summary>
    /// The program's entry point: C# looks for Main, the start is written as main.
    /// </summary>
    [STAThread]
    private static int Main(string[] args)
    {
        return main(args);
    }
}
