/*
 * Exposes one shared instance of each window command through static read-only fields, so every
 * binding and caller uses the same command objects.
 */
namespace TalnoRex.ViewModel.Commands
{
    public static class Commands
    {
        public static readonly CloseApplicationCommand CloseApplication = new CloseApplicationCommand();

        public static readonly ShowApplicationCommand ShowApplicationCommand=new ShowApplicationCommand();

        public static readonly MinimzeApplicationCommand MinimzeApplication=new MinimzeApplicationCommand();

        public static readonly ToggleApplicationSizeCommand ToggleApplication=new ToggleApplicationSizeCommand();
        
    }
}
