/*
 * After the base setup, passes the title to the I2 Localize component as a term when the panel's
 * UseLocalization is set.
 */
using UnityEngine;

public class LocalizedNavButton : NavPanelButton {

    public override void SetNavProperties(NavPanelButtonProperties props)
    {
        base.SetNavProperties(props);
        if (NavigationPanel.Instance.UseLocalization)
        {
            buttonText.GetComponent<I2.Loc.Localize>().SetTerm(props.Title);

        }
    }



}
