/*
 * Runs a user program through a scripting host. Run calls RunCode and EvaluateCondition calls
 * EvaluateConditionBlock, and each catches any exception and returns it in a MethodRunResult
 * instead of throwing. The condition block registers a setup step that adds a checkbox feature,
 * then returns false.
 */
using System;
using System.Xml.Serialization;
using HomeGenie.Service;
using HomeGenie.Service.Constants;
using HomeGenie.Data;
using HomeGenie.Automation;
using HomeGenie.Automation.Scripting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;

namespace HomeGenie.Automation.Scripting
{
	[Serializable]
	public class ScriptingInstance : ScriptingHost
	{

		// This is a convenience alias
		// This let you use "this" or "hg" within this class
		public ScriptingHost hg
		{
			get { return this; }
		}

		public ScriptingInstance ()
		{
		}

		/* BEGIN OF USER CODE */

		private void RunCode(string PROGRAM_OPTIONS_STRING)
		{
		    // Selects modules having the Scenarios.Reading feature, calls Off, then targets
		    // Control.ColorHsb for the next Set.
		    ModulesManager manager = Modules.WithFeature("Scenarios.Reading").Off().Command("Control.ColorHsb");
		    manager.Set("0.14,0.15,.9,10");
		}

		private bool EvaluateConditionBlock()
		{
			Program.Setup(() => {
				Program.AddFeature("HomeAutomation.PhilipsHue", "Dimmer", "Scenarios.Reading", "Link to Reading Scenario", "checkbox");
				Program.UseWidget("homegenie/generic/program");
			});
			// The condition result is always false.
			return false;
		}
		/* END OF USER CODE */
			
		MethodRunResult Run(string PROGRAM_OPTIONS_STRING)
		{
			Exception e = null;
			try {
				RunCode(PROGRAM_OPTIONS_STRING);
			} catch (Exception ex) {
				e = ex;
			}
			MethodRunResult result = new MethodRunResult();
			result.Exception = e;
			result.ReturnValue = null;
			return result;
		}

		MethodRunResult EvaluateCondition()
		{
			Exception e = null;
			// Stays false if the block throws, so a failed evaluation yields false with Exception
			// set.
			bool condition = false;
			try {
				condition = EvaluateConditionBlock();
			} catch (Exception ex) {
				e = ex;
			}
			MethodRunResult result = new MethodRunResult();
			result.Exception = e;
			result.ReturnValue = condition;
			return result;
		}

	}
}
