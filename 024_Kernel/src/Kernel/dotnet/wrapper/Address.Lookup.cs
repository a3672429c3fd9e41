namespace Kernel.dotnet.wrapper
{
    public partial class Address
    {
        /// <summary>
        /// The address stored in the database under the id, or null when there is none.
        /// </summary>
        public static unsafe Address GetAddressByID(NativeDbId* id)
        {
            H_Address* address = Module1.Address_GetByID(id);
            if (address == null)
            {
                return null;
            }
            return new Address(address);
        }
    }
}
