// Stand-in for the game's layout entities (not the game's code): a three-character token of a
// layout and what it stands for; a '0' in the token stands for a height digit.
using System;

namespace Mafi.Core.Entities.Static.Layout
{
    public class CustomLayoutToken
    {
        public readonly string Token;
        public readonly Func<EntityLayoutParams, int, LayoutTokenSpec> SpecFn;

        public CustomLayoutToken(string token, Func<EntityLayoutParams, int, LayoutTokenSpec> specFn)
        {
            Token = token;
            SpecFn = specFn;
        }

        /// <summary>Whether the cell is this token; height is the digit that stands where the token has '0'.</summary>
        public bool Matches(string cell, out int height)
        {
            height = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Token[i] == '0' && char.IsDigit(cell[i]))
                    height = cell[i] - '0';
                else if (Token[i] != cell[i])
                    return false;
            }
            return true;
        }
    }
}
