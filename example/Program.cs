// The start: reads typed lines ("<device> <button>" or "wait <seconds>") and prints the screen after each.
using System;

Console.OutputEncoding = System.Text.Encoding.UTF8;
Host.Start();
Console.Write(Host.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0) continue;
    if (!Host.Execute(line))
    {
        Console.WriteLine("unknown line: " + line.Trim());
        continue;
    }

    Console.Write(Host.Screen());
}
