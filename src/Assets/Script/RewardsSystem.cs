using UnityEngine;

public class RewardsSystem {

    // for each medal (in Tool.RewardsType order) the count that earns copper, silver, gold and diamond
    public static int[,] Rewards_Array = new int[,]
    {
        { 10, 50, 200, 500 },   // EXPLOSION: fire gems exploded
        { 5, 20, 50, 100 },     // BESTPLANET: crystal ore dug
        { 10, 50, 150, 300 },   // SUPERENERGYNUM: colourful gems cleared
        { 10, 50, 200, 500 },   // ACCELERATION: thunder gems exploded
        { 1, 3, 5, 10 },        // PERFECTNUM: perfect rounds in a row
        { 5, 20, 50, 100 },     // BETTERPLANET: gold ore dug
        { 10, 15, 20, 30 }      // BIGGESTCLEARDIAMONDNUM: most gems cleared at once
    };
}
