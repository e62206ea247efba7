/*
 * Three boolean checks for which edition the current configuration is.
 */
namespace Solrovan
{
    public interface ID23Configuration
    {
        bool IsDJinLite();
        bool IsDJinLiteLite();
        bool IsDJinSynergy();
    }
}
