// Stand-in for Microsoft.Xna.Framework.GamerServices, the console's sign-in and marketplace
// service, which MonoGame does not have. It is not a working service: nobody is ever signed in,
// the Guide is never on screen, and the game is in trial mode (unpaid). Only a test's own call
// may turn trial mode off, through SimulateTrialMode as in XNA.
namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {
        // Gamer.SignedInGamers[index] is null for every index: nobody is signed in.
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; protected set; }
    }

    public sealed class SignedInGamer : Gamer
    {
        private SignedInGamer()
        {
        }

        public bool IsSignedInToLive { get; private set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public sealed class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; private set; }
    }

    public sealed class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    public static class Guide
    {
        public static bool IsVisible
        {
            get { return false; }
        }

        // Trial mode stays on: no start, setting or key turns it off.
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        // There is no marketplace to show; with nobody signed in the game never asks for it.
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }
}
