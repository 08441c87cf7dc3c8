using System;
using System.IO;

/// <summary>
/// Opens the tap stand-in's first tap with the given traffic lines and a fresh state folder, and
/// attaches the program's PT3Features and PT3Version objects to it as Form1 does.
/// </summary>
static unsafe class Tap
{
    public static string StateFolder;

    public static PT3Device* Open(params string[] traffic)
    {
        StateFolder = Path.Combine(Path.GetTempPath(), "pt3tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(StateFolder);
        Environment.SetEnvironmentVariable("PT3DEV_STATE", StateFolder);
        string file = Path.Combine(StateFolder, "traffic.txt");
        File.WriteAllLines(file, traffic);
        Environment.SetEnvironmentVariable("PT3DEV_TRAFFIC", file);
        PT3CtrlDevEnum* devices = Module1.PT3CtrlDevEnumCtor((PT3CtrlDevEnum*)Module1.@new((uint)sizeof(PT3CtrlDevEnum)));
        Module1.PT3CtrlDevEnumInit(devices);
        PT3Device* dev = Module1.PT3CtrlDevEnumGetDevice(devices, 0);
        Module1.PT3DeviceOpen(dev);
        return dev;
    }

    public static PT3Features* Features(PT3Device* dev)
    {
        PT3Features* features = Module1.PT3FeaturesCtor((PT3Features*)Module1.@new((uint)sizeof(PT3Features)));
        Module1.PT3FeaturesAttach(features, dev);
        return features;
    }

    public static PT3Version* Version(PT3Device* dev)
    {
        PT3Version* version = Module1.PT3VersionCtor((PT3Version*)Module1.@new((uint)sizeof(PT3Version)));
        Module1.PT3VersionAttach(version, dev);
        return version;
    }
}
