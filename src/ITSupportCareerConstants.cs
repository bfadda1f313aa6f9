/*
 * Fixed values of the IT-support career.
 */
public static class ITSupportCareerConstants
{
    public static int s_easyModeCashInjection = 2000;
}
