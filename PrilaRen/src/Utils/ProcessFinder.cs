/*
 * Finds running processes by fields of their executable's version resource, and looks up a
 * process's parent. FindByInternalName enumerates processes through System.Diagnostics and
 * compares each main module's InternalName. FindByProductName_Wmi reads executable paths from
 * WMI's Win32_Process and compares ProductName. GetParentProcessId asks WMI for ParentProcessId.
 * Processes that can't be inspected or that exit during the scan are skipped rather than reported.
 * The Process objects returned are left to the caller to dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;

namespace Utils
{
    public static class ProcessFinder
    {
        public static IList<Process> FindByInternalName(string internalName)
        {
            var result = new List<Process>();
            foreach (var p in Process.GetProcesses())
            {
                try
                {
                    // Reading MainModule can throw, for example for a process this one can't open
                    // or one that has just exited. The catch below skips such processes.
                    string fullPath = p.MainModule?.FileName;

                    if (string.IsNullOrEmpty(fullPath)) continue;
                    FileVersionInfo info = FileVersionInfo.GetVersionInfo(fullPath);
                    // A null InternalName never equals a non-null argument, so files without that
                    // field never match.
                    if (string.Equals(info.InternalName, internalName, StringComparison.OrdinalIgnoreCase))
                        result.Add(p);
                }
                catch { /* 無權限或已退出，略過 */ }
                // Only the matches are handed to the caller; the rest are released here.
                finally { if (!result.Contains(p)) p.Dispose(); }
            }
            return result;
        }
        /// <summary>
        /// Matching uses the path WMI reports. A Process is opened by id only after a match, so a
        /// process that exits in between is skipped. If the WMI query itself fails, the outer catch
        /// returns whatever was collected so far, possibly an empty list.
        /// </summary>
        public static IList<Process> FindByProductName_Wmi(string productName)
        {
            var result = new List<Process>();
            try
            {
                using (var searcher = new ManagementObjectSearcher(
                    "SELECT ProcessId, ExecutablePath FROM Win32_Process"))
                using (var coll = searcher.Get())
                {
                    foreach (ManagementObject mo in coll)
                    using (mo)
                    {
                        var path = mo["ExecutablePath"] as string;
                        if (string.IsNullOrEmpty(path)) continue;

                        FileVersionInfo info;
                        try
                        {
                            info = FileVersionInfo.GetVersionInfo(path);
                        }
                        catch
                        {
                            // 即使 VersionInfo 失敗也跳過
                            continue;
                        }

                        if (string.Equals(info.ProductName, productName,
                                          StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                // WMI delivers ProcessId as an unsigned value, so it is converted
                                // before calling GetProcessById.
                                int pid = Convert.ToInt32(mo["ProcessId"]);
                                var p = Process.GetProcessById(pid);
                                result.Add(p);
                            }
                            catch
                            {
                                // 程序可能剛結束，或權限不足
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 回傳指定 PID 的父行程 PID（如果找不到則回傳 null）
        /// </summary>
        public static int? GetParentProcessId(int pid)
        {
            try
            {
                // WMI 查詢語句：查 ParentProcessId
                string query = $"SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = {pid}";
                using (var searcher = new ManagementObjectSearcher(query))
                using (var coll = searcher.Get())
                {
                    foreach (ManagementObject mo in coll)
                    {
                        var parentObj = mo["ParentProcessId"];
                        if (parentObj != null)
                        {
                            try
                            {
                                return Convert.ToInt32(parentObj);
                            }
                            catch { }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                try
                {
                    // The logging has its own try, so a failing or missing logger can't stop the
                    // method from returning null.
                    PrilaRen.App.Logger?.WriteLine($"GetParentProcessId error: {ex.Message}");
                }
                catch { }
            }
            return null;
        }
    }
}
