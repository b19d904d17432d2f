using System;

/// <summary>
/// Loads Main_Menue, then runs one command a line from standard input until it ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Driver driver = new Driver();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            driver.Execute(line);
        }
    }
}
