/*
 * Lists the chickens on offer in ID order, each with a name, a price and an available flag.
 */
using System.Collections.Generic;

[System.Serializable]
public class CharacterClass
{
    // IDs in list order.
    public List<Chicken> availableChikens = new List<Chicken>
    {
        new Chicken { charID = 0, charName = "Classic", price = 0, available = true },
        new Chicken { charID = 1, charName = "Farmer", price = 100, available = true },
        new Chicken { charID = 2, charName = "Ninja", price = 250, available = true },
        new Chicken { charID = 3, charName = "Pirate", price = 500, available = true },
        new Chicken { charID = 4, charName = "Robot", price = 1000, available = false },
    };
}
