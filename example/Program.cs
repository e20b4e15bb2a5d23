// Plays the game's part for CarHop.
using System;
using System.Windows.Forms;
using GTA;

/// <summary>
/// Each input line is one 1/60 s frame. The ground at Z 0 stops a fall, and IsInAir is set for the
/// next tick.
/// </summary>
class Program
{
    static void Main()
    {
        // Seats the player in a new car and keeps a reference to it, so the physics below moves
        // the same object CarHop changes.
        Vehicle car = Game.Player.Character.CurrentVehicle = new Vehicle();
        CarHop mod = new CarHop();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Keys keys;
            GTA.Control control;
            // "Alt+D1" becomes "Alt,D1", which Enum.TryParse reads as one chord of combined Keys
            // flags.
            if (Enum.TryParse(line.Replace('+', ','), out keys))
            {
                mod.RaiseKeyUp(keys);
            }
            mod.RaiseTick(Enum.TryParse(line, out control) ? control : (GTA.Control?)null);
            car.Position += car.Velocity * (1 / 60f);
            if (car.Position.Z <= 0)
            {
                car.Position.Z = 0;
                car.Velocity.Z = Math.Max(car.Velocity.Z, 0);
            }
            car.IsInAir = car.Position.Z > 0;
            Console.WriteLine("height {0:0.00} velocity {1:0.00} {2:0.00} {3:0.00}", car.Position.Z, car.Velocity.X, car.Velocity.Y, car.Velocity.Z);
        }
    }
}
