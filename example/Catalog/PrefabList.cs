// The one short list of what the tables don't hold: prefab names that aren't class names, the
// references between prefabs (a camp's unit, a unit's bullet, a commander's buildings and skill
// objects) and the inspector values (race, building type, soul and input costs...). Its parts are
// in the files beside this one.
namespace Example
{
    public static partial class PrefabList
    {
        public static void MapTypes()
        {
            MapUnitTypes();
            MapBuildingTypes();
        }

        public static void Configure()
        {
            ConfigureUnits();
            ConfigureBuildings();
            ConfigureCommanders();
            ConfigureUi();
        }

        static partial void MapUnitTypes();
        static partial void MapBuildingTypes();
        static partial void ConfigureUnits();
        static partial void ConfigureBuildings();
        static partial void ConfigureCommanders();
    }
}
