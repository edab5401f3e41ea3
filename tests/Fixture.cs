using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the app as the player does: the app's statics as a new process has them, a new scene, and the analytics
/// service's stand-in on loopback as the process's proxy (so no request leaves this machine).
/// </summary>
static class Fixture
{
	public static readonly AnalyticsServer server = new AnalyticsServer();

	/// <summary>Runs before any test's first call here, so no request leaves before the proxy is set.</summary>
	static Fixture() { server.Start(); }

	public static string NewDataFolder()
	{
		return Path.Combine(Path.GetTempPath(), "app-tests", Guid.NewGuid().ToString("N"));
	}

	/// <summary>A start of the app on that data folder (a new one: the first launch), returning the host.</summary>
	public static Host Start(string dataFolder = null, TextWriter output = null)
	{
		ResetStatics();
		Scene.Build(dataFolder ?? NewDataFolder());
		return new Host(output ?? TextWriter.Null);
	}

	static void ResetStatics()
	{
		foreach (Type t in typeof(AppStartup).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
			if (t.TypeInitializer == null) continue;
			// The type initializer again, as a new process runs it (reflection's Invoke skips one already run).
			DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			rerun.Invoke(null, null);
		}
	}

	/// <summary>What the app and the stand-ins print while the action runs.</summary>
	public static string Capture(Action action)
	{
		StringWriter writer = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(TextWriter.Synchronized(writer));
		try { action(); }
		finally { Console.SetOut(console); }
		return writer.ToString();
	}
}
