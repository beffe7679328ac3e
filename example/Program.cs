// dotnet run --project example -- <Scene>: plays one scene on typed input, one command a line.
using System;

ScenePlayer.Open(args.Length > 0 ? args[0] : "Stg1");
string strLine;
while (ScenePlayer.Loaded == null && (strLine = Console.ReadLine()) != null) {
	ScenePlayer.Command(strLine);
}
