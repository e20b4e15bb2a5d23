/*
 * Lets the player make their vehicle jump and changes how it moves while airborne. The constructor
 * wires the handlers and reads the key bindings. onKeyUp toggles modActive on ALT plus the start
 * key and, while active, calls hop on the hop key. onTick calls hop when the gamepad control is
 * released. Each tick the vehicle is in the air, onTick also nudges its vertical velocity by grav,
 * which that same tick then resets from gravToggle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GTA;
using GTA.Math;
using GTA.Native;

public class CarHop : Script
{

    private ScriptSettings scrSettings;
    private Keys startMod, hopKey;
    private GTA.Control hopCtrlr;
    string modName = "Car Hop";
    bool modActive = false;
    string iniName = "CarHop";
    /// <summary>
    /// Runs as a field initializer at construction, so the "humans" group exists before the
    /// constructor makes it a companion of the player's group.
    /// </summary>
    int PlayerRelationshipGroup = World.AddRelationshipGroup("humans");
    float grav = 0.04f;
    string gravToggle = "heavy";

    public CarHop()
    {
        Tick += onTick;
        KeyUp += onKeyUp;
        KeyDown += onKeyDown;

        // Must run before the notification below, so the message shows the configured start key
        // rather than the field default.
        loadConfig();
        World.SetRelationshipBetweenGroups(Relationship.Companion, PlayerRelationshipGroup, Game.Player.Character.RelationshipGroup);
        Game.Player.Character.IsInvincible = true;
        UI.ShowSubtitle("~y~Car Hop v1.2 ~w~ by Jordan Vale", 5000);
        UI.Notify("~y~Press ~w~ALT+" + startMod + " ~y~to start " + modName) ;
    }

    public void loadConfig()
    {

        // Resolved relative to the game's working directory. Any key missing from the KEYS section
        // falls back to the default passed to GetValue.
        scrSettings = ScriptSettings.Load(@".\scripts\" + iniName + ".ini");
        startMod = scrSettings.GetValue<Keys>("KEYS", "START_MOD", Keys.D1);
        hopKey = scrSettings.GetValue<Keys>("KEYS", "HOP_KEY", Keys.E);
        hopCtrlr = scrSettings.GetValue<GTA.Control>("KEYS", "HOP_CTRLR", GTA.Control.VehicleHorn);
    }

    private void onTick(object sender, EventArgs e)
    {
        if (!modActive)
        {
            return;
        }

        Ped ped = Game.Player.Character;
        Vehicle v = Function.Call<Vehicle>(Hash.GET_VEHICLE_PED_IS_IN, ped, false);
        if (v == null)
        {
            return;
        }
        
        // Only in gamepad mode; keyboard hops come from onKeyUp.
        if (Game.CurrentInputMode == InputMode.GamePad && Game.IsControlJustReleased(2, hopCtrlr))
        {
           hop(true);
        }

        if (v.IsInAir)
        {
            // grav is applied before it is updated. The first airborne tick adds 0.04. With
            // gravToggle at "heavy", every later airborne tick adds -0.3, pulling the vehicle down
            // faster.
            v.Velocity = new Vector3(v.Velocity.X, v.Velocity.Y, v.Velocity.Z + grav);
            if (gravToggle == "low")
            {
                grav = 0.01f;
            }
            else if (gravToggle == "heavy")
            {
                grav = -0.3f;
            }
            else if (gravToggle == "regular")
            {
                grav = 0.00f;
            }
        }
    }

    private void onKeyUp(object sender, KeyEventArgs e)
    {
        // Each ALT+start key release flips the state; the hop check below then uses the new state.
        if (e.Alt && e.KeyCode == startMod)
        {
            if (modActive)
            {
                modActive = false;
                UI.ShowSubtitle("~y~" + modName + " DEACTIVATED", 5000);
            }
            else
            {
                modActive = true;
                UI.ShowSubtitle("~y~" + modName + " ACTIVATED", 5000);
            }
        }
        if (!modActive)
        {
            return;
        }
        else
        {
            // pressed keys
            if (e.KeyCode == hopKey)
            {
                hop(false);
            }
        }   
    }


    /// <summary>
    /// Adds a fixed impulse to the current velocity rather than replacing it. Nothing happens when
    /// the player is on foot.
    /// </summary>
    private void hop(bool inputDevice)
    {
        Ped ped = Game.Player.Character;
        Vehicle v = Function.Call<Vehicle>(Hash.GET_VEHICLE_PED_IS_IN, ped, false);
        if (v == null)
        {
            return;
        }

        if (inputDevice)
        {
            // Uses the vehicle's own axes, so a tilted car jumps along its tilt.
            v.Velocity += v.ForwardVector * 1.5f + v.UpVector * 9.0f;
        }
        else
        {
            v.Velocity += v.ForwardVector * 1.5f + v.UpVector * 9.0f;
        }
    }


    private void onKeyDown(object sender, KeyEventArgs e)
    {
        
    }

    private void spawnVehicle()
    {
        // Spawned 3 units ahead of the player, facing the player's heading.
        Vehicle car = World.CreateVehicle(VehicleHash.Marshall, Game.Player.Character.Position + Game.Player.Character.ForwardVector * 3, Game.Player.Character.Heading);

        car.PrimaryColor = (VehicleColor)131;
        car.SecondaryColor = (VehicleColor)138;
        car.PearlescentColor = (VehicleColor) 19;
        car.SetNeonLightsOn(VehicleNeonLight.Back, true);
        car.SetNeonLightsOn(VehicleNeonLight.Right, true);
        car.SetNeonLightsOn(VehicleNeonLight.Front, true);
        car.SetNeonLightsOn(VehicleNeonLight.Left, true);
        car.NeonLightsColor = Color.DarkOrange;

        car.CanTiresBurst = true;       
        car.EngineRunning = true;
        car.IsDriveable = true;
        car.IsStolen = false;
        car.BodyHealth = car.MaxHealth;
        car.EngineHealth = car.MaxHealth;

        car.IsInvincible = false;
        car.PlaceOnGround();
        car.NumberPlate = "HOPPY";
        car.Repair();

        // Puts the player in the driver seat, where the vehicle lookups in onTick and hop will
        // find the car.
        Game.Player.Character.Task.WarpIntoVehicle(car, VehicleSeat.Driver);

    }

}
