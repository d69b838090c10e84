/*
 * Three creation outcomes, numbered from one: New, Existing, Failed.
 */
namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
	public enum eCreateType
	{
		New = 1,
		Existing,
		Failed
	}
}
