using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AvatarHexStackIt
{
    /// <summary>
    /// The state the game is in currently. Allows us to perform different
    /// code/use different graphics for each screen
    /// </summary>
    internal enum STATE
    {
        LOADING,
        STARTSCREEN,
        MENU,
        HELP,
        QUIT,
        CREDITS,
        AVATARROOM,
        LEVELSELECT,
        GAME,
        GAMEOVER,
        CUSTOMSETUP,
        TOURNAMENTSETUP,
        TOURNAMENTSTAGE,
        TOURNAMENTFINISH
    }

    /// <summary>
    /// Defines the name of the ratchet (items that are picked up during gameplay)
    /// positions in the level array - updated based on the enum colours defined below
    /// </summary>
    internal enum COLOUR
    {
        /// <summary>
        /// Declaration order fixes each member's integer value, and the level array stores those
        /// integers, so reordering or inserting a colour changes which pickup every stored number
        /// means.
        /// </summary>
        NONE,   //needed for empty spaces (corresponds to 0 in the ratches array - 0 = no ratchet)
        GREEN,//corresponds to 1 in level array
        RED,  //corresponds to 2 in level array
        BLUE, //corresponds to 3 in level array
        YELLOW, //corresponds to 4 in level array
        GREY //corrosponds to 5 in level array
    }

    /// <summary>
    /// Enum that defines each sound - makes loading the music easier
    /// </summary>
    internal enum SOUNDS
    {
        /// <summary>
        /// Values run from zero in this order, so members cannot be reordered without changing any
        /// value that indexes by them.
        /// </summary>
        REDPICKUP,
        GREENPICKUP,
        BLUEPICKUP,
        YELLOWPICKUP,
        GREYPICKUP,
        BANK
    }

    /// <summary>
    /// Enum containing the songs in the game
    /// </summary>
    internal enum SONG
    {
        /// <summary>
        /// NONE takes value 0, the default for an unset SONG field, so an unassigned song reads as
        /// no song.
        /// </summary>
        NONE,
        BLAZEON,
        CHILL,
        CHIPPER,
        DIRTYBLONDE,
        GEETBEAT,
        LUNARCAP,
        ORANGERAZOR,
        SPORTSSHOP,
        SYNTH5,
        SYNTHELATE,
        CUSTOM
    }

    /// <summary>
    /// Enum containing the IDs for the different levels in the game
    /// </summary>
    internal enum LEVELID
    {
        /// <summary>
        /// Members number from zero in declaration order; a new built-in level goes before CUSTOM,
        /// or the values of existing levels shift.
        /// </summary>
        FIRSTRUN,
        TREAT,
        INTOMYSOUL,
        HEATED,
        RECLINE,
        ESCAPE,
        FORCOVER,
        WHISTLE,
        FUTURE,
        BEACHJOG,
        SWINGINGTIMES,
        EVOLVE,
        SUMMERFEAR,
        DEVOID,
        FIREY,
        BEACHRUN,
        HAUNTING,
        GLEE,
        REVOLVE,
        BLADESPRINTER,
        DEATHMARCH,
        SUMMERSPRINT,
        EXPLOSIA,
        SUCCUMB,
        FINALWALK,
        SAMBATRICKS,
        OCTANE,
        IMMERSE,
        DEMONIC,
        COMBOSPREE,
        INSANITY,
        THEEND,
        /// <summary>
        /// As the last member, CUSTOM's value equals the number of built-in levels listed above it.
        /// </summary>
        CUSTOM//allows for custom levels to be added!
    }

    /// <summary>
    /// Enum containing each type of custom level
    /// </summary>
    internal enum DIFFICULTY
    {
        /// <summary>
        /// Ordered from easiest to hardest, so comparing values compares difficulty.
        /// </summary>
        STROLL,
        JOG,
        RUN,
        SPRINT,
        INTENSE
    }

    /// <summary>
    /// Enum containing the backgrounds
    /// </summary>
    internal enum BACKGROUND
    {
        SKY,
        TREAT,
        GREEN,
        PURPLE,
        RED,
        SCARY
    }

    /// <summary>
    /// Enum containing the ground
    /// </summary>
    internal enum GROUND
    {
        GREEN,
        BRICKDARK,
        BRICKLIGHT,
        PURPLE,
        RED,
        SAND,
        WATER,
        WATER2
    }

    /// <summary>
    /// Enum containing the gameplay modes.
    /// </summary>
    internal enum MODE
    {
        NORMAL,
        CUSTOM,
        TOURNAMENT
    }
}
