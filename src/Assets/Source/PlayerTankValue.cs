/*
 * Reports how empty the player's water tank is, as one minus its fill fraction.
 */
using Assets.Source.Plugin;

namespace Assets.Source
{
    class PlayerTankValue : IValue<float>
    {
        public float Value => 1-Player.player.waterTankValue / Player.player.MaxWaterTankCapacity;
    }
}
