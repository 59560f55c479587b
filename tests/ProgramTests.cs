/*
 * Runs the stub server's entry point with console output captured, and checks the printed setup
 * lines, the condition result and the device commands that Run issues.
 */
using HomeGenie.Automation.Scripting;
using Xunit;

public class ProgramTests
{
	static string Start()
	{
		var output = new StringWriter();
		Console.SetOut(output);
		// The relative path climbs three folders from the test's working directory to the stubs
		// folder.
		typeof(ScriptingInstance).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "../../../stubs/modules.json" } });
		return output.ToString();
	}

	[Fact]
	public void SetupAddsTheFeatureAndNeverTriggers()
	{
		Assert.StartsWith("feature: Scenarios.Reading for HomeAutomation.PhilipsHue Dimmer\nwidget: homegenie/generic/program\nEvaluateCondition: False\n", Start());
	}

	[Fact]
	public void RunSwitchesOffAndColoursTheReadingModulesOnly()
	{
		Assert.EndsWith("False\nHomeAutomation.PhilipsHue/1/Control.Off/\nHomeAutomation.PhilipsHue/1/Control.ColorHsb/0.14,0.15,.9,10\nRun: \n", Start());
	}
}
