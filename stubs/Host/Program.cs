// The stand-in phone (stubs/Host): starts the app and takes the user's commands, one a line, from
// a terminal or a pipe. Start: dotnet run --project stubs/Host
using StandInPhone;

Console.WriteLine(Phone.Help);
using var phone = Phone.Start();
Console.Write(phone.Screen());
while (Console.ReadLine() is { } line && line.Trim() != "quit")
{
    if (line.Trim().Length == 0) continue;
    Console.WriteLine("> " + line);
    try { Console.Write(phone.Do(line)); }
    catch (Exception e) when (e is ArgumentException or FormatException or TimeoutException) { Console.WriteLine(e.Message); }
}
