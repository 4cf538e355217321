/*
 * Tells whether the gamer signed in on a given controller may buy the game: false when no gamer is
 * signed in on that index or the gamer is not signed in to Live, otherwise the gamer's
 * content-purchase privilege.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace blocky
{
    public static class PlayerIndexExtensions
    {
        public static Boolean CanBuyGame(this PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];

            if (gamer == null)
                return false;
            if (gamer.IsSignedInToLive == false)
                return false;

            return gamer.Privileges.AllowPurchaseContent;
        }
    }
}
