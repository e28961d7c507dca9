/*
 * Request posted with OnGenerateStuff: an amount, weighted item lists and a section.
 */
using System.Collections.Generic;

public class StuffGenerator
{

    public int amount;
    public List<StuffGenerationItem> items = new List<StuffGenerationItem>();
    public List<StuffGenerationItem> defItems = new List<StuffGenerationItem>();
    public CanyonSection section;
}
