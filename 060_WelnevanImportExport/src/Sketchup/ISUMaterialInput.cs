namespace Welnevan.ImportExport.Sketchup
{
    public static partial class Slapi
    {
        /// <summary>
        /// A face material input of either pointer size (Slapi32/Slapi64.SUMaterialInput); the
        /// face material calls route it to the declaration of the running process.
        /// </summary>
        internal interface ISUMaterialInput
        {
        }
    }
}
