using System;

// What the installer does before it installs: check the machine and go on only when it passes.
class Program
{
    [STAThread]
    static int Main()
    {
        bool result = CustomActions.CheckSystemPrerequisites();
        Console.WriteLine("CheckSystemPrerequisites returned " + result);
        return result ? 0 : 1;
    }
}
