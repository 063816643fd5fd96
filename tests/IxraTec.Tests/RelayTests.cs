/*
 * Checks the relay model and the script variables. A relay holds named elements, an element holds
 * named fault types and a fault type holds numbered zones. Variables live in one store that every
 * helper shares.
 */
using Xunit;

namespace IxraTec.Tests
{
    public class RelayTests
    {
        private readonly DorleviaScriptHelper helper = new DorleviaScriptHelper();

        [Fact]
        public void RelayHoldsElementsFaultTypesAndZones()
        {
            Relay relay = helper.CreateRelay();
            Element distance = (Element)relay.CreateElement("21");
            Element overcurrent = helper.CreateElement("50");
            relay.AddElement(overcurrent);
            // Names join with commas in the order added, whether the relay created the element or
            // had it added.
            Assert.Equal("21,50", relay.ElementNames);
            Assert.Same(overcurrent, relay.GetElementByName("50"));
            Assert.Null(relay.GetElementByName("67"));

            FaultType phase = distance.CreateFaultType("Phase", 2);
            FaultType ground = helper.CreateFaultType("Ground");
            distance.AddFaultType(ground);
            ground.SetNumZones(4);
            // SetNumZones can grow and then shrink the count; after 4 then 3, only Zone 1 to Zone
            // 3 remain.
            ground.SetNumZones(3);
            Assert.Equal("Phase,Ground", distance.FaultTypeNames);
            Assert.Equal("Zone 1,Zone 2,Zone 3", ground.ZoneNames);
            Assert.Equal(3, relay.DorleviaMaxNumZones);

            PointArray mho = helper.CreateMho(10, 75, 0);
            phase.SetZone(1, mho);
            // SetZone renames the zone after its slot: index 1 becomes "Zone 2".
            Assert.Equal("Zone 2", mho.Name);
            Assert.Same(mho, phase.GetZone(1));
            PointArray ohms = helper.CreateZone("Zone 1 ohms");
            phase.SetZoneOhmsPerPhase(0, ohms);
            // An empty point array stored per phase reads back as null.
            phase.SetZoneOhmsPerPhase(2, helper.CreatePointArray());
            Assert.Same(ohms, phase.GetZoneOhmsPerPhase(0));
            Assert.Null(phase.GetZoneOhmsPerPhase(2));
        }

        [Fact]
        public void ScriptVariablesIgnoreTheCaseOfTheirTags()
        {
            CustomDataSim vars = helper.GetCustomDataSim();
            // A second helper returns the same store, so earlier values linger; ClearAllVars
            // starts it empty.
            Assert.Same(vars, new DorleviaScriptHelper().GetCustomDataSim());
            vars.ClearAllVars();
            vars.SetVar("Kv", 138.0);
            // Tags ignore case: "KV" overwrites "Kv", the count stays 1, and the name reads back
            // in lower case.
            vars.SetVar("KV", 230.0);
            Assert.Equal(1, vars.NumVars);
            Assert.Equal(230.0, vars.GetVar("kv"));
            Assert.Equal("kv", vars.GetVarName(0));
            Assert.Null(vars.GetVarName(1));
            Assert.Null(vars.GetVar("Rotation"));

            // GetVarDefault stores the default when the tag is absent, which is why the later
            // GetVar finds "ABC".
            Assert.Equal("ABC", vars.GetVarDefault("Rotation", "ABC"));
            Assert.Equal("ABC", vars.GetVar("ROTATION"));
            Assert.Equal(230.0, vars.GetVarDefault("kV", 1.0));
        }
    }
}
