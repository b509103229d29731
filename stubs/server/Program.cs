using Microsoft.Extensions.Hosting;

CardPlayServer.Start(args.Length > 0 ? args[0] : "http://127.0.0.1:5080").WaitForShutdown();
