/*
 * Displays a localized term and destroys its own GameObject once its lifetime and then one more
 * second have passed; until Show runs, the lifetime is infinite.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnnouncedMsg : MonoBehaviour
{

    public Image icon;
    public I2.Loc.Localize textMsg;


    float life;
    bool isDying;
    float lifeSpan = Mathf.Infinity;

    void Update()
    {
        if (isDying == true)
        {
            FadeToDestroy();
        }
        else
        {
            IncreaseAge();
        }
    }

    void FadeToDestroy()
    {
        life += Time.deltaTime;
        if (life >= 1)
        {
            Destroy(this.gameObject);
        }
    }

    void IncreaseAge()
    {
        life += Time.deltaTime;
        if (life >= lifeSpan)
        {
            isDying = true;
            // Resetting life lets FadeToDestroy count its one second from zero; with a lifespan of
            // 3 the object goes about 4 seconds after Show.
            life = 0;
        }

    }

    internal void Show(string msg, float time)
    {
        textMsg.SetTerm(msg);
        lifeSpan = time;
    }
}
