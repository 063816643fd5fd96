// Does what a relay-test script does through COM: builds a distance relay's zones and reads
// their reach.
using System;
using IxraTec;

// Builds a relay whose distance element "21" has a two-zone phase fault type: a mho zone and a
// lens zone cut by a resistive limit. It then prints the element, fault-type and zone names, and
// each zone's reach at 30 degrees, at the line angle and at 100 degrees.
var helper = new DorleviaScriptHelper();
CustomDataSim settings = helper.GetCustomDataSim();
double lineAngle = (double)settings.GetVarDefault("LineAngle", 75.0);

Relay relay = helper.CreateRelay();
Element distance = (Element)relay.CreateElement("21");
FaultType phase = distance.CreateFaultType("Phase", 2);
phase.SetZone(0, helper.CreateMho(8, lineAngle, 0));
PointArray zone2 = helper.CreateLensTomato(12, lineAngle, 1, 4);
Line resistiveLimit = helper.CreateLine();
resistiveLimit.SetDegreeXY(lineAngle, 2, 0);
// ClipRight drops the part of the lens to the right of a line at the line angle through (2, 0).
zone2.ClipRight(resistiveLimit);
phase.SetZone(1, zone2);

// The lower-case tag still finds "LineAngle", because variable tags ignore case.
Console.WriteLine($"Relay elements {relay.ElementNames}, fault types {distance.FaultTypeNames}, zones {phase.ZoneNames}, line angle {settings.GetVar("lineangle")}");
for (int i = 0; i < phase.NumZones(); i++)
{
    PointArray zone = phase.GetZone(i);
    foreach (double angle in new[] { 30.0, lineAngle, 100.0 })
    {
        Console.WriteLine($"{zone.Name} reach at {angle} degrees: {zone.GetZAtAngle(angle):F3} ohms");
    }
}
