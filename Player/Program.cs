// The Player: dotnet run --project Player -- SCRIPT [field.member=value ...] [button ...]
using System;

if (args.Length == 0)
{
    Console.Error.WriteLine("usage: Player SCRIPT [field.member=value ...] [button ...]");
    return 2;
}
Console.Write(Host.Run(args));
return 0;
