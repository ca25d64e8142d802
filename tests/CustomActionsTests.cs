/*
 * Writes meminfo and cpuinfo for each scenario under a temporary root that WMI_ROOT points to. It
 * then runs CheckSystemPrerequisites on the test thread while a WinForms timer closes every open
 * form and records "caption: text". Each test calls Machine before Check, and the variable is
 * cleared in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// CheckSystemPrerequisites reads the machine through the WMI stand-in, pointed by WMI_ROOT at a
// folder that holds the test's own meminfo and cpuinfo; each message box it shows is closed by a
// timer and its caption and text noted.
public class CustomActionsTests : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "wmi-" + Guid.NewGuid().ToString("N"));

    public CustomActionsTests()
    {
        Directory.CreateDirectory(Path.Combine(root, "proc"));
        // The variable is process-wide, so it is set before any check runs and removed again in
        // Dispose.
        Environment.SetEnvironmentVariable("WMI_ROOT", root);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("WMI_ROOT", null);
        Directory.Delete(root, true);
    }

    /// <summary>
    /// Memory is given in kB: 8*1024*1024 is 8388608 kB, or 8 GiB, and 3072*1024 is 3 GiB. Each
    /// core gets its own blank-line-separated block with physical id 0, a distinct core id and a
    /// cores count.
    /// </summary>
    private void Machine(long memTotalKb, int cores, string mhz)
    {
        File.WriteAllText(Path.Combine(root, "proc/meminfo"), $"MemTotal:       {memTotalKb} kB\nMemFree:         1000 kB\n");
        var cpuinfo = new System.Text.StringBuilder();
        for (int i = 0; i < cores; i++)
        {
            cpuinfo.Append($"processor\t: {i}\nmodel name\t: Test CPU\ncpu MHz\t\t: {mhz}\nphysical id\t: 0\ncore id\t\t: {i}\ncpu cores\t: {cores}\n\n");
        }
        File.WriteAllText(Path.Combine(root, "proc/cpuinfo"), cpuinfo.ToString());
    }

    private static (bool result, List<string> boxes) Check()
    {
        var boxes = new List<string>();
        // This timer ticks through the message loop, which a modal message box keeps running, so
        // it fires while a box is open.
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            // OpenForms is copied first because closing a form changes the collection during
            // enumeration.
            foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                boxes.Add(form.Text + ": " + MessageText(form));
                form.Close();
            }
        };
        timer.Start();
        bool result = CustomActions.CheckSystemPrerequisites();
        timer.Stop();
        timer.Dispose();
        return (result, boxes);
    }

    // Mono's message box form keeps its text in a private field.
    private static string MessageText(Form form)
    {
        var field = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        // If the field does not exist, this returns null and the entry becomes just the caption
        // followed by ": ".
        return field?.GetValue(form) as string;
    }

    [Fact]
    public void RequirementsMetPassesWithOnlyTheDiskWarning()
    {
        Machine(8 * 1024 * 1024, 4, "2400.000");
        var (result, boxes) = Check();
        Assert.True(result);
        // A machine with 8 GiB and four 2400 MHz cores passes. The disk message still appears but
        // does not change the result.
        Assert.Equal(new[] { "System Requirement: This computer does not have enough available disk space (5GB required)." }, boxes);
    }

    [Fact]
    public void TooLittleRamFails()
    {
        Machine(3072 * 1024, 4, "2400.000");
        var (result, boxes) = Check();
        Assert.False(result);
        Assert.Equal(new[] { "System Requirement: This computer does not have enough RAM (4GB required)." }, boxes);
    }

    [Theory]
    [InlineData(1, "2400.000")]
    [InlineData(2, "699.000")]
    public void WeakProcessorFails(int cores, string mhz)
    {
        Machine(8 * 1024 * 1024, cores, mhz);
        var (result, boxes) = Check();
        Assert.False(result);
        // Only the message prefix is compared, not whatever follows it.
        Assert.Single(boxes);
        Assert.StartsWith("System Requirement: This computer does not meet the processor requirement.", boxes[0]);
    }
}
