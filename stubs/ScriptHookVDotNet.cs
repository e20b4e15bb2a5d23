// Stand-in for ScriptHookVDotNet 2 and the game GTA V, with only what CarHop uses.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IniParser;
using IniParser.Model;

namespace GTA.Math
{
    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator *(Vector3 a, float f)
        {
            return new Vector3(a.X * f, a.Y * f, a.Z * f);
        }
    }
}

namespace GTA.Native
{
    public enum Hash { GET_VEHICLE_PED_IS_IN }

    public static class Function
    {
        /// <summary>
        /// This stub ignores the hash and returns the first argument's CurrentVehicle field, unlike
        /// the real call, which runs the named game native.
        /// </summary>
        public static T Call<T>(Hash hash, params object[] arguments)
        {
            return (T)(object)((Ped)arguments[0]).CurrentVehicle;
        }
    }
}

namespace GTA
{
    using GTA.Math;

    public enum Relationship { Companion }
    public enum Control { VehicleHorn }
    public enum VehicleHash { Marshall }
    public enum VehicleColor { }
    public enum VehicleNeonLight { Left, Right, Front, Back }
    public enum VehicleSeat { Driver }
    public enum InputMode { MouseAndKeyboard, GamePad }

    public abstract class Script
    {
        public event EventHandler Tick;
        public event KeyEventHandler KeyUp, KeyDown;

        public void RaiseTick(Control? released = null, InputMode mode = InputMode.GamePad)
        {
            Game.Released = released;
            Game.CurrentInputMode = mode;
            Tick?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseKeyUp(Keys keys)
        {
            KeyUp?.Invoke(this, new KeyEventArgs(keys));
        }
    }

    public static class Game
    {
        public static Player Player = new Player();
        internal static Control? Released;
        public static InputMode CurrentInputMode;

        /// <summary>
        /// This stub ignores the group and compares against the control passed to the last
        /// RaiseTick, where the real method reads the game's input.
        /// </summary>
        public static bool IsControlJustReleased(int group, Control control)
        {
            return Released == control;
        }
    }

    public class Player
    {
        public Ped Character = new Ped();
    }

    public class Entity
    {
        public Vector3 Position, ForwardVector = new Vector3(0, 1, 0);
        public bool IsInvincible;
    }

    public class Ped : Entity
    {
        public int RelationshipGroup;
        public float Heading;
        public Vehicle CurrentVehicle;

        public Tasks Task = new Tasks();
    }

    public class Tasks
    {
        public void WarpIntoVehicle(Vehicle vehicle, VehicleSeat seat) { }
    }

    public class Vehicle : Entity
    {
        public Vector3 Velocity, UpVector = new Vector3(0, 0, 1);
        public bool IsInAir, CanTiresBurst, EngineRunning, IsDriveable, IsStolen;
        public VehicleColor PrimaryColor, SecondaryColor, PearlescentColor;
        public Color NeonLightsColor;
        public int BodyHealth, EngineHealth, MaxHealth;
        public string NumberPlate;

        public void SetNeonLightsOn(VehicleNeonLight light, bool on) { }
        public void PlaceOnGround() { }
        public void Repair() { }
    }

    public static class World
    {
        public static int AddRelationshipGroup(string name)
        {
            return name.GetHashCode();
        }

        public static void SetRelationshipBetweenGroups(Relationship relationship, int group1, int group2) { }

        /// <summary>
        /// This stub ignores model, position and heading and returns a blank Vehicle, unlike the
        /// real method, which spawns the model in the world.
        /// </summary>
        public static Vehicle CreateVehicle(VehicleHash model, Vector3 position, float heading)
        {
            return new Vehicle();
        }
    }

    public static class UI
    {
        public static void ShowSubtitle(string text, int duration)
        {
            Console.WriteLine(text);
        }

        public static void Notify(string text)
        {
            Console.WriteLine(text);
        }
    }

    public class ScriptSettings
    {
        private IniData data;

        public static ScriptSettings Load(string path)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            return new ScriptSettings { data = File.Exists(path) ? new FileIniDataParser().ReadFile(path) : new IniData() };
        }

        public T GetValue<T>(string section, string name, T defaultValue) where T : struct
        {
            T value;
            return Enum.TryParse(data[section]?[name], true, out value) ? value : defaultValue;
        }
    }
}
