/*
 * Runs one named phase of custom-action logic kept outside this assembly. RunPhase loads wixca.dll
 * by path from a given folder, finds the public static wixca.CustomActions.RunPhase by reflection
 * and calls it with the caller's arguments. While that call runs, a temporary AssemblyResolve
 * handler serves the DLL's dependencies from the same folder, and a finally block removes that
 * handler on every exit from the try. Problems are reported through the optional log callback and
 * turned into the FAILURE code rather than thrown.
 */
using System;
using System.IO;
using System.Reflection;

namespace PrilaRen
{
    public static class CaRunner
    {
        public const int SUCCESS = 0;
        public const int SUCCESS_REBOOT = 3010; // ERROR_SUCCESS_REBOOT_REQUIRED

        /// <summary>
        /// Returned by each failure path in RunPhase below: a missing folder, a missing wixca.dll,
        /// a missing type or method, or a thrown exception.
        /// </summary>
        public const int FAILURE = 1603;

        // Loads <logicDir>\wixca.dll into the current process and invokes
        // wixca.CustomActions.RunPhase. Returns the phase's result, or FAILURE.
        public static int RunPhase(string logicDir, string phase, string tempDORVETRO,
            string installerVarsJson, string productVersion, string installedVersion,
            string installedMetadata, string bootstrapName, bool noARP, int productState,
            string logPath, Action<string> log)
        {
            // When a debugger is attached, execution stops here at the start of every phase.
            if(System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
            // Checked before the resolver is subscribed, so this early return needs no cleanup.
            if (string.IsNullOrEmpty(logicDir) || !Directory.Exists(logicDir))
            {
                log?.Invoke("CaRunner: logic directory not found: '" + logicDir + "'");
                return FAILURE;
            }

            // Resolve wixca.dll's references from the logic folder.
            ResolveEventHandler resolver = (s, e) =>
            {
                try
                {
                    string shortName = new AssemblyName(e.Name).Name;
                    string candidate = Path.Combine(logicDir, shortName + ".dll");
                    if (File.Exists(candidate)) return Assembly.LoadFrom(candidate);
                }
                catch (Exception ex) { log?.Invoke("CaRunner: AssemblyResolve error for '" + e.Name + "': " + ex.Message); }
                return null;
            };
            // Subscribed before wixca.dll is loaded so that references needed during loading and
            // during the invoked phase are found. The finally block must undo this; otherwise the
            // handler would stay on the process-wide event, still holding logicDir and log.
            AppDomain.CurrentDomain.AssemblyResolve += resolver;
            try
            {
                string wixcaPath = Path.Combine(logicDir, "wixca.dll");
                if (!File.Exists(wixcaPath))
                {
                    log?.Invoke("CaRunner: wixca.dll not found in '" + logicDir + "'");
                    return FAILURE;
                }

                Assembly asm = Assembly.LoadFrom(wixcaPath);
                Type caType = asm.GetType("wixca.CustomActions");
                // A missing type makes caType null, so a missing type and a missing method both
                // end in the same run == null branch.
                MethodInfo run = caType?.GetMethod("RunPhase", BindingFlags.Public | BindingFlags.Static);
                if (run == null)
                {
                    log?.Invoke("CaRunner: wixca.CustomActions.RunPhase(...) not found - build the NoBurn-capable wixca.");
                    return FAILURE;
                }

                log?.Invoke("CaRunner: invoking RunPhase('" + phase + "') from '" + wixcaPath + "'");
                // The array must match the target's parameter order and count exactly (ten
                // values). The cast requires the target to return an int; any other return type
                // throws InvalidCastException, which the catch below turns into FAILURE.
                int rc = (int)run.Invoke(null, new object[]
                {
                    phase, tempDORVETRO, installerVarsJson, productVersion, installedVersion,
                    installedMetadata, bootstrapName, noARP, productState, logPath
                });
                log?.Invoke($"CaRunner: RunPhase('{phase}') returned {rc}");
                return rc;
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the invoked phase arrive wrapped by reflection, so the
                // inner message is the phase's own. Load or lookup errors have no inner exception
                // and use their own message.
                string detail = ex.InnerException?.Message ?? ex.Message;
                log?.Invoke("CaRunner: RunPhase('" + phase + "') exception: " + detail);
                return FAILURE;
            }
            finally
            {
                // Runs on every path after subscription, including the early FAILURE returns
                // inside the try.
                AppDomain.CurrentDomain.AssemblyResolve -= resolver;
            }
        }
    }
}
