// The start: dotnet run --project example -- COMMAND...
// Commands: tap:NAME, hold:NAME:SECONDS, drag:X1,Y1:X2,Y2:SECONDS, twotap:X,Y, wait:SECONDS,
// pause, resume, show. Every scene load and log line is printed.
Host.Start();
Host.Run(args);
