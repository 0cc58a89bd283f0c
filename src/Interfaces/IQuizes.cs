/*
 * Contract for types holding a settable list of integer quiz entries; Course implements it.
 */
using pelteRa.Models;
using System.Collections.Generic;

namespace pelteRa.Interfaces
{
    public interface IQuizes
    {
        List<int> Quizes {get; set;}
    }   
}
