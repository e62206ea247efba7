/*
 * Runs self tests on a plugin object by reflection: public methods marked TestBegin run first,
 * then the selected TestMethod methods, then the TestEnd methods. A TestMethod is selected when
 * its Default is true or the run is forced, and when none is selected nothing runs, not even the
 * begin and end methods. Each success of a test method and each failure is logged, and the first
 * failure stops the run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Solrovan;
using Solrovan.Sys;
using System.Reflection;

namespace Solrovan.Tests
{
		public class PluginsTestRunner
		{
				private object _plugin;

				public static void Test(object plugin, bool forced = false)
				{
						new PluginsTestRunner(plugin, forced).Start();
				}

				private List<MethodInfo> _testMethods = new List<MethodInfo>();

				private PluginsTestRunner(object plugin, bool forced)
				{
						_plugin = plugin;
						List<MethodInfo> begin_list = new List<MethodInfo>();
						List<MethodInfo> test_list = new List<MethodInfo>();
						List<MethodInfo> end_list = new List<MethodInfo>();

						MethodInfo[] methods = plugin.GetType().GetMethods();
						foreach (MethodInfo m in methods)
						{
								// A method carrying both a begin or end marker and TestMethod is
								// treated only as a begin or end method.
								if (m.GetCustomAttribute<TestBeginAttribute>() != null)
										begin_list.Add(m);
								else if (m.GetCustomAttribute<TestEndAttribute>() != null)
										end_list.Add(m);
								else
								{
										TestMethodAttribute test_attr = m.GetCustomAttribute<TestMethodAttribute>();
										if (test_attr != null)
										{
												if (forced || test_attr.Default)
														test_list.Add(m);
										}
								}
						}

						if (test_list.Count == 0)
								return;

						_testMethods.AddRange(begin_list);
						_testMethods.AddRange(test_list);
						_testMethods.AddRange(end_list);
				}

				private void Start()
				{
						AutoResetEvent timeout = new AutoResetEvent(false);

						foreach (MethodInfo t in _testMethods)
						{
								try
								{
										// Invoked with no arguments, so every marked method must
										// take no parameters.
										t.Invoke(_plugin, null);
										if (t.GetCustomAttribute<TestMethodAttribute>() != null)
										{
												string message = string.Format("{0} - {1}", t.Name, _plugin.ToString());
												Solrovan.Sys.DebugLog.DoDbgLog("MAIN", "Self test ok", message, Sys.EVT_LOG_TYPE.DL_OK);
										}
								}
								catch (Exception ex)
								{
										// Reflection wraps the method's own exception, so the
										// inner one is logged, while throw rethrows the caught
										// exception unchanged.
										if (ex is TargetInvocationException)
												ex = ex.InnerException;

										string message = string.Format("{0} - {1}\n{2}", t.Name, _plugin.ToString(), ex.ToString());
										Solrovan.Sys.DebugLog.DoDbgLog("MAIN", "Self test fail", message, Sys.EVT_LOG_TYPE.DL_ERROR);
										throw;
								}
						}
				}

				private static int _timeout = (int)TimeSpan.FromSeconds(5).TotalMilliseconds;

		}

		[AttributeUsage(AttributeTargets.Method, Inherited = false)]
		public class TestMethodAttribute : Attribute
		{
				public TestMethodAttribute()
				{
						// Tests are off by default and need Default = true or a forced run.
						Default = false;
				}

				public bool Default { get; set; }
		}

		[AttributeUsage(AttributeTargets.Method, Inherited = false)]
		public class TestBeginAttribute : Attribute
		{ }
		[AttributeUsage(AttributeTargets.Method, Inherited = false)]
		public class TestEndAttribute : Attribute
		{ }
}
