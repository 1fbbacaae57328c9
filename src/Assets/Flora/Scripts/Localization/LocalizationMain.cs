/*
 * Copies a unit's fruits, plants and trees captions into every TextMeshSet in the matching array.
 */
using Assets.CommonB;
using UnityEngine;

namespace Assets.Flora.Scripts.Localization
{
    public class LocalizationMain : LocalizationBase<LocalizationMainUnit>
    {
        public TextMeshSet[] fruits;
        public TextMeshSet[] plants;
        public TextMeshSet[] trees;

        public override void Execute(LocalizationMainUnit unit)
        {
            foreach (var fruit in fruits)
            {
                // Unity's bool conversion skips null or destroyed entries, so empty array slots
                // are tolerated.
                if (fruit)
                    fruit.text = unit.fruits;
            }
            foreach (var plant in plants)
            {
                if (plant)
                    plant.text = unit.plants;
            }
            foreach (var tree in trees)
            {
                if (tree)
                    tree.text = unit.trees;
            }
        }

    }
}
