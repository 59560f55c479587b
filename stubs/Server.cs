// Stand-in for the home-automation server that compiles and loads the program: it reads the modules from
// the JSON file named by the first argument, calls the program's wrappers as the server does, and prints
// each command in place of reaching the device.
using static System.Reflection.BindingFlags;
using HomeGenie.Automation.Scripting;
using Newtonsoft.Json;

// Calls the non-public EvaluateCondition with no arguments, then Run with an empty string, on one
// instance that shares the loaded modules, and prints each call's exception message, or its return
// value when there is none.
var instance = new ScriptingInstance();
instance.Modules = new ModulesManager { Modules = JsonConvert.DeserializeObject<List<Module>>(File.ReadAllText(args[0])) };
foreach (var (name, parameters) in new[] { ("EvaluateCondition", new object[0]), ("Run", new object[] { "" }) })
{
	var result = (MethodRunResult)typeof(ScriptingInstance).GetMethod(name, NonPublic | Instance).Invoke(instance, parameters);
	Console.WriteLine(name + ": " + (result.Exception?.Message ?? result.ReturnValue));
}

namespace HomeGenie.Service.Constants { }
namespace HomeGenie.Data { }

namespace HomeGenie.Automation.Scripting
{
	public class Module
	{
		public string Domain, Address;
		public Dictionary<string, string> Properties;
	}

	public class ScriptingHost
	{
		public ModulesManager Modules;
		public ProgramHelper Program = new ProgramHelper();
	}

	public class ProgramHelper
	{
		public void Setup(Action functionBlock)
		{
			functionBlock();
		}

		public void AddFeature(string domain, string deviceType, string property, string description, string fieldType)
		{
			Console.WriteLine("feature: " + property + " for " + domain + " " + deviceType);
		}

		public void UseWidget(string widget)
		{
			Console.WriteLine("widget: " + widget);
		}
	}

	public class ModulesManager
	{
		public List<Module> Modules;
		string command;

		public ModulesManager WithFeature(string feature)
		{
			return new ModulesManager { Modules = Modules.FindAll(m => m.Properties.GetValueOrDefault(feature) is { Length: > 0 }) };
		}

		public ModulesManager Off()
		{
			return Command("Control.Off").Set("");
		}

		public ModulesManager Command(string name)
		{
			command = name;
			return this;
		}

		public ModulesManager Set(string options)
		{
			foreach (var module in Modules)
				Console.WriteLine(module.Domain + "/" + module.Address + "/" + command + "/" + options);
			return this;
		}
	}

	public class MethodRunResult
	{
		public Exception Exception;
		public object ReturnValue;
	}
}
