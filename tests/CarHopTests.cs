/*
 * Xunit tests drive CarHop through the stub's RaiseKeyUp and RaiseTick, then check the shared
 * car's Velocity and the captured console text. Each test calls Start first. Start sets up the
 * working folder, an optional ini and output capture before CarHop is constructed, so the settings
 * load and greeting see them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using Xunit;

public class CarHopTests
{
    StringWriter output = new StringWriter();
    Vehicle car = new Vehicle();

    CarHop Start(string ini = null)
    {
        // A new GUID folder keeps each test's ini apart. Making its parent the current directory
        // lets the relative path scripts/CarHop.ini resolve into it.
        Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "scripts")).Parent.FullName;
        if (ini != null)
        {
            File.WriteAllText("scripts/CarHop.ini", ini);
        }
        Console.SetOut(output);
        // Game is static, so the player is replaced before each CarHop is built, dropping any
        // vehicle or invincibility left by an earlier test.
        Game.Player = new Player();
        Game.Player.Character.CurrentVehicle = car;
        return new CarHop();
    }

    [Fact]
    public void StartUpGreetsAndMakesThePlayerInvincible()
    {
        Start();
        Assert.Contains("Car Hop v1.2", output.ToString());
        Assert.Contains("ALT+D1 ", output.ToString());
        Assert.True(Game.Player.Character.IsInvincible);
    }

    [Fact]
    public void OnlyAltAndStartModToggleTheMod()
    {
        CarHop mod = Start();
        mod.RaiseKeyUp(Keys.D1);
        mod.RaiseKeyUp(Keys.E);
        Assert.Equal(0, car.Velocity.Z);
        mod.RaiseKeyUp(Keys.Alt | Keys.D1);
        mod.RaiseKeyUp(Keys.Alt | Keys.D1);
        mod.RaiseKeyUp(Keys.E);
        Assert.Contains("DEACTIVATED", output.ToString());
        Assert.Equal(0, car.Velocity.Z);
    }

    [Fact]
    public void KeyboardHopAddsAlongTheCarsOwnAxes()
    {
        CarHop mod = Start();
        car.Velocity = new Vector3(0, 0, 1);
        car.UpVector = new Vector3(1, 0, 0);
        mod.RaiseKeyUp(Keys.Alt | Keys.D1);
        mod.RaiseKeyUp(Keys.E);
        mod.RaiseTick(GTA.Control.VehicleHorn, InputMode.MouseAndKeyboard);
        // The car starts at (0, 0, 1) with up (1, 0, 0) and the stub's default forward (0, 1, 0).
        // Adding 9 along up and 1.5 along forward gives (9, 1.5, 1). That is one hop only, so the
        // horn release in keyboard mode must add nothing.
        Assert.Equal(new Vector3(9, 1.5f, 1), car.Velocity);
    }

    [Fact]
    public void ControllerHopsInTheFrameItsButtonIsLetGo()
    {
        CarHop mod = Start();
        mod.RaiseKeyUp(Keys.Alt | Keys.D1);
        mod.RaiseTick();
        Assert.Equal(0, car.Velocity.Z);
        mod.RaiseTick(GTA.Control.VehicleHorn);
        Assert.Equal(9, car.Velocity.Z);
    }

    [Fact]
    public void NothingHappensOnFoot()
    {
        CarHop mod = Start();
        Game.Player.Character.CurrentVehicle = null;
        mod.RaiseKeyUp(Keys.Alt | Keys.D1);
        mod.RaiseKeyUp(Keys.E);
        mod.RaiseTick(GTA.Control.VehicleHorn);
        Assert.Equal(0, car.Velocity.Z);
    }

    [Fact]
    public void AirborneFramesAddHeavyGravity()
    {
        CarHop mod = Start();
        car.IsInAir = true;
        mod.RaiseKeyUp(Keys.Alt | Keys.D1);
        mod.RaiseTick();
        Assert.Equal(0.04f, car.Velocity.Z);
        mod.RaiseTick();
        mod.RaiseTick();
        Assert.Equal(-0.56, car.Velocity.Z, 4);
    }

    [Fact]
    public void KeysComeFromTheIni()
    {
        CarHop mod = Start("[KEYS]\nSTART_MOD=F5\nHOP_KEY=Space\n");
        Assert.Contains("ALT+F5 ", output.ToString());
        mod.RaiseKeyUp(Keys.Alt | Keys.F5);
        mod.RaiseKeyUp(Keys.Space);
        Assert.Equal(9, car.Velocity.Z);
    }
}
