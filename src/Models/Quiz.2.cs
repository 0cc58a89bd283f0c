using pelteRa.Interfaces;

namespace pelteRa.Models
{
}
