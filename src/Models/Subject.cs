namespace pelteRa.Models
{
}
