/// <summary>The kind of value a variable expression holds.</summary>
public enum E_ExpressionType
{
	ET_NULL = 0,
	ET_INT32 = 1,
	ET_DOUBLE = 2,
	ET_BOOL = 3,
	ET_CHOICE = 4,
	ET_ARTICLE = 5,
	ET_FIXED_GLAZING = 6,
	ET_DOUBLE_ARRAY = 7,
	ET_DATABASEOBJECT_TYPE_ID = 8,
	ET_VE_LIST = 9,
}
