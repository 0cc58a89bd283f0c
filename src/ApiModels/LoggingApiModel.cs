namespace pelteRa.ApiModels
{
}
