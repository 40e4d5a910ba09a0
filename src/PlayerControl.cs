using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (CharacterController))]
public class PlayerControl : MonoBehaviour {

	public float movementSpeed = 5.0f;
	public float mouseSensitivity = 5.0f;
	public float vertRange = 60.0f;
	public float jumpSpeed = 10.0f;

	private float rotVert;
	private float velVert;
	private float rotHoriz;
	private CharacterController cc;

    private string hitTag = "None";
    private string hitName = "None";
	private float clickCD = 0.1f;
	private float clickAble;
	private float stepCD = 0.66f;
	private float stepTimer;
	public AudioClip[] stepArray;

	/*HELD OBJECT*/
	private GameObject heldObject = null;
	private Vector3 heldPosition;
	private Vector3 inspectPosition;

	/*HELD TRAY*/
	private GameObject heldTray;

	/*TOASTER*/
	private Vector3 toastPoint;
	private Vector3 toasterPosition;
	public Quaternion toastRotation;
	bool toasting;
	private Collider[] hitColliders;
	private bool emptyToastSlot;
	public GameObject toasterHandle;
	public GameObject toastedBread;
	public GameObject toastedBagel;

	/*KNIFE SPREADS*/
	public GameObject knifePjam;
	public GameObject knifePeanut;
	public GameObject knifeCC;
	public GameObject knifeButter;
	public GameObject bagelPjam;
	public GameObject bagelPeanut;
	public GameObject bagelCC;
	public GameObject bagelButter;
	public GameObject breadPjam;
	public GameObject breadPeanut;
	public GameObject breadCC;
	public GameObject breadButter;
	public GameObject emPjam;
	public GameObject emPeanut;
	public GameObject emCC;
	public GameObject emButter; 
	private GameObject spreadObject = null;
	private Transform spreadTarget = null;

	/*JUICE SETTINGS*/
	private bool emptyJuiceSlot;
	private Vector3 juiceSetPosition;
    private ParticleSystem hitJuiceParticle;
	public ParticleSystem.EmissionModule em;
    private GameObject juiceReplaceObject;
	private Vector3 cupPosition;
    private GameObject oldCup;
	private bool pouring;

    public GameObject OrangeGlass;
    public GameObject AppleGlass;
    public GameObject CoffeeGlass;
    public GameObject OrangeMug;
    public GameObject AppleMug;
    public GameObject CoffeeMug;

    /*WAFFLE SETTINGS*/
    bool waffling;
    private GameObject waffleMaker;
    public GameObject waffleMix;
    public GameObject cookedWaffle;

    /*TRAY PREFABS*/
    public GameObject heldTrayPrefab;
    public GameObject trayCamera;

	/*UI CONTROLS*/
	public GameObject eTextObject;
	public GameObject fTextObjectThrow;
	public GameObject fTextObjectPlace;
	public GameObject rTextObject;
	private Text eText;
	private Text fTextThrow;
	private Text fTextPlace;
	private Text rText;

	/*PAUSE*/
	private bool paused;
	public GameObject PauseMenu;

	// Use this for initialization
	void Start () {
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		cc = GetComponent <CharacterController> ();
		heldPosition = new Vector3 (0.19f, -0.14f, 0.29f);
		inspectPosition = new Vector3 (0f, 0f, 0.341f);
		eText = eTextObject.transform.GetChild(1).GetComponent<Text>();
		fTextThrow = fTextObjectThrow.transform.GetChild(1).GetComponent<Text>();
		fTextPlace = fTextObjectPlace.transform.GetChild(1).GetComponent<Text>();
		rText = rTextObject.transform.GetChild(1).GetComponent<Text>();
	}

	// Update is called once per frame
	void Update () {

		/* PAUSE */
		if (clickAble > 0) {
			clickAble -= Time.deltaTime;
		}
		if (Input.GetButtonDown ("Pause")) {
			if (paused) {
				paused = false;
				PauseMenu.SetActive (false);
				Cursor.lockState = CursorLockMode.Locked;
				Cursor.visible = false;
			} else {
				paused = true;
				PauseMenu.SetActive (true);
				Cursor.lockState = CursorLockMode.None;
				Cursor.visible = true;
				fTextObjectThrow.SetActive (false);
				fTextObjectPlace.SetActive (false);
				eTextObject.SetActive (false);
				rTextObject.SetActive (false);
			}
		
		}
		if (paused == false) {

			/* MOVEMENT */
			rotHoriz = Input.GetAxis ("Mouse X") * mouseSensitivity;
			rotVert -= Input.GetAxis ("Mouse Y") * mouseSensitivity;
			rotVert = Mathf.Clamp (rotVert, -vertRange, vertRange);
			
			transform.Rotate (0, rotHoriz, 0);
			Camera.main.transform.localRotation = Quaternion.Euler (rotVert, 0f, 0f); //makes look across z axis
        
			float forwardSpeed = Input.GetAxis ("Vertical") * movementSpeed;
			float sideSpeed = Input.GetAxis ("Horizontal") * movementSpeed;

			if (stepTimer > stepCD) {
				/* move forward or side */ 
				if (forwardSpeed > 0 || sideSpeed > 0) {
					AudioSource.PlayClipAtPoint (stepArray [Random.Range(0,4)], transform.position + new Vector3(0f,-5f,0f), 0.4f);
					stepTimer = 0f;
				}

			} else
				stepTimer += Time.deltaTime;

			if (cc.isGrounded) {
				velVert = Physics.gravity.y * Time.deltaTime;
			}


			if (!cc.isGrounded) {
				velVert += Physics.gravity.y * Time.deltaTime;
			}


			Vector3 speed = new Vector3 (sideSpeed, velVert, forwardSpeed);
			speed = transform.rotation * speed;
        
			cc.Move (speed * Time.deltaTime);

        
			/*character controller checks*/
			RaycastHit hit;
			if (Physics.Raycast (Camera.main.transform.position, Camera.main.transform.forward, out hit, 10.0f)) {

				hitTag = hit.transform.gameObject.tag;
				hitName = hit.transform.gameObject.name;
			
			} else {
				hitTag = "None";
				hitName = "None";
			}

			/* UI CONTROLS */
			fTextObjectThrow.SetActive (false);
			fTextObjectPlace.SetActive (false);
			eTextObject.SetActive (false);
			rTextObject.SetActive (false);

			if (heldObject == null && heldTray != null && heldObject == null && hitTag == "Table") {
				fTextObjectPlace.SetActive (true);
				fTextPlace.text = "Place Tray";
			}

			if (heldObject != null) {
				if (heldObject.tag == "Knife") {
					spreadObject = null;
					if (hitTag == "Tub" && heldObject.transform.childCount == 0) {

						/*SPREADS*/
						eText.text = "Add Spread";
						eTextObject.SetActive(true);
						spreadTarget = heldObject.transform;
						if (hitName == "tub_pjam"){
							spreadObject = knifePjam; }
						else if (hitName == "tub_peanut"){
							spreadObject = knifePeanut; }
						else if (hitName == "tub_cc"){
							spreadObject = knifeCC; }
						else if (hitName == "tub_butter"){
							spreadObject = knifeButter; }
					}
					else if (hitTag == "Toastable" && heldObject.transform.childCount != 0)
					{
						string childName = heldObject.transform.GetChild (0).gameObject.name.Substring (0, 18);
						spreadTarget = hit.transform;
						hitName = hitName.Substring (0, 5);
						if (hitName == "bagel") {
							if (childName == "spreading_knife_pj") {
								spreadObject = bagelPjam;
							} else if (childName == "spreading_knife_pe") {
								spreadObject = bagelPeanut;
							} else if (childName == "spreading_knife_cc") {
								spreadObject = bagelCC;
							} else if (childName == "spreading_knife_bu") {
								spreadObject = bagelButter;
							}
						}
						if (hitName == "bread") {
							if (childName == "spreading_knife_pj") {
								spreadObject = breadPjam;
							} else if (childName == "spreading_knife_pe") {
								spreadObject = breadPeanut;
							} else if (childName == "spreading_knife_cc") {
								spreadObject = breadCC;
							} else if (childName == "spreading_knife_bu") {
								spreadObject = breadButter;
							}
						}
						if (hitName == "engli") {
							if (childName == "spreading_knife_pj") {
								spreadObject = emPjam;
							} else if (childName == "spreading_knife_pe") {
								spreadObject = emPeanut;
							} else if (childName == "spreading_knife_cc") {
								spreadObject = emCC;
							} else if (childName == "spreading_knife_bu") {
								spreadObject = emButter;
							}
						}
						/*REGULAR*/
						if (spreadObject != null) {
							if (spreadTarget.childCount == 0) {
								eText.text = "Spread";
								eTextObject.SetActive (true);
							}
						}
					}
				}
				if (heldObject.tag == "Folder") {
					fTextObjectThrow.SetActive (true);
					fTextThrow.text = "Throw";
				}
				else {
					fTextObjectThrow.SetActive (true);
					fTextThrow.text = "Throw";
				}
            
			}

			if (Input.GetButtonDown ("Throw")) {
				if (heldTray != null && heldObject == null && clickAble <= 0f && hitTag == "Table") {
					heldTray.transform.parent = null;
					heldTray.transform.position = hit.point + new Vector3 (0f, 2f, 0f);
					Rigidbody rb = heldTray.GetComponent<Rigidbody> ();
					if (rb == null) {
						rb = heldTray.AddComponent<Rigidbody> ();
					}
					rb.constraints = RigidbodyConstraints.None;
					Destroy (heldTray.transform.GetChild (3).gameObject);
					Destroy (heldTray.transform.GetChild (2).gameObject);
					Destroy (heldTray.transform.GetChild (1).gameObject);
					Destroy (heldTray.transform.GetChild (0).gameObject);
					FreeChildren (heldTray);
					heldTray.layer = 0;

					heldTray = null;
				}
				if (heldObject != null && clickAble <= 0f) {
					if (heldObject.tag == "Folder") {
						heldObject.transform.parent = Camera.main.transform;
						heldObject.transform.localPosition = inspectPosition;
						heldObject.transform.localRotation = Quaternion.Euler (0f, 180f, 0f);
						heldObject.transform.parent = null;

						/* allow colliders again */
						heldObject.layer = 0;
						Rigidbody rb = heldObject.GetComponent<Rigidbody> ();
						rb.constraints = RigidbodyConstraints.None;
						Collider[] theColliders = heldObject.GetComponents<Collider> ();
						foreach (Collider b in theColliders) {
							b.enabled = true;
						}
						heldObject.transform.GetChild (0).gameObject.layer = 0;
						heldObject.transform.GetChild (1).gameObject.layer = 0;
						heldObject.transform.GetChild (1).GetChild(0).gameObject.layer = 0;
						heldObject.transform.GetChild (2).gameObject.layer = 0;
						heldObject.transform.GetChild (2).GetChild (0).gameObject.layer = 0;

						rb.AddForce (Camera.main.transform.forward * 10, ForceMode.Impulse);
                    
						heldObject = null;
						clickAble = clickCD;
					} else {
						ThrowHeldObject ();
						clickAble = clickCD;
					}
                
				}
			}

        
			if (heldTray == null && hitTag == "Tray") {
				eText.text = "Pick Up";
				eTextObject.SetActive (true);
			} else if (heldObject == null && hitTag == "Folder") {
				eText.text = "Inspect";
				eTextObject.SetActive (true);
			} else if ((heldObject == null) && (hitTag == "Pickup" || hitTag == "Wafflemix" || hitTag == "Cup" || hitTag == "Toastable" || hitTag == "Tub" || hitTag == "Knife")) {
				eText.text = "Pick Up";
				eTextObject.SetActive (true);
			} else if (hitTag == "JuiceButton" && !pouring) {
                eText.text = "Press";
				eTextObject.SetActive (true);
			} else if (hitTag == "JuiceSet" && heldObject != null) {
				Transform cup;
				if (hit.transform.name.Substring(0,3) == "Rot")
					cup = hit.transform.parent;
				else
					cup = hit.transform;
				
				if (cup.name.Substring(0, 3) == "App" || cup.name.Substring(0, 3) == "Ora")
                {
					juiceSetPosition = cup.position + new Vector3(1f, -2f, 0f);
				}
				else{
					juiceSetPosition = cup.position + new Vector3(-0.524f, -0.300f, 0f);
                }
				if (heldObject.tag == "Cup") {
                    hitColliders = Physics.OverlapSphere(juiceSetPosition, 0.1f);
					if (hitColliders.Length == 0) {
						eTextObject.SetActive (true);
						eText.text = "Place";
					}
					else{
						eTextObject.SetActive (true);
						eText.text = "Throw";
					}
                }
			} else if (hitTag == "Wafflemaker" && heldObject != null) {
				if (!waffling && heldObject.tag == "Wafflemix"){
					eTextObject.SetActive (true);
					eText.text = "Pour";
				}
			} else if (hitTag == "Toaster" && !toasting) {
				if (heldObject != null && heldObject.tag == "Toastable") {
					toasterPosition = hit.transform.root.position;
					hitColliders = Physics.OverlapSphere(toasterPosition + new Vector3 (0.4f, 0f, 0.03f), 0.1f);
					if (hitColliders.Length == 0) {
						eTextObject.SetActive (true);
						eText.text = "Place";
					}
					hitColliders = Physics.OverlapSphere(toasterPosition + new Vector3 (-0.4f, 0f, 0.03f), 0.1f);
					if (hitColliders.Length == 0) {
						eTextObject.SetActive (true);
						eText.text = "Place";
					}
				}
				if (!eTextObject.activeSelf){
					eText.text = "Use Toaster";
					eTextObject.SetActive (true);
				}

			} 

			if (Input.GetButtonDown ("Interact")) {
				if (hitTag == "JuiceSet" && heldObject != null) {
					emptyJuiceSlot = false;
					Transform cup;
					if (hit.transform.name.Substring(0,3) == "Rot")
						cup = hit.transform.parent;
					else
						cup = hit.transform;

					if (cup.name.Substring(0, 3) == "App" || cup.name.Substring(0, 3) == "Ora")
					{
						juiceSetPosition = cup.position + new Vector3(1f, -2f, 0f);
					}
					else{
						juiceSetPosition = cup.position + new Vector3(-0.524f, -0.300f, 0f);
					}
					if (heldObject.tag == "Cup") {
						hitColliders = Physics.OverlapSphere(juiceSetPosition, 0.1f);
						if (hitColliders.Length == 0) {
							emptyJuiceSlot = true;
						}
					}
					if (!emptyJuiceSlot) {

					} else {
						heldObject.transform.parent = null;
						heldObject.layer = 0;
						heldObject.transform.position = juiceSetPosition;
						heldObject.transform.rotation = cup.rotation;
						heldObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
						Collider[] theColliders = heldObject.GetComponents<Collider> ();
						foreach (Collider c in theColliders) {
							c.enabled = true;
						}
						heldObject = null;
					}
				}else if (hitTag == "Wafflemaker" && heldObject != null) {
					if (!waffling && heldObject.tag == "Wafflemix") {
						waffling = true;
						waffleMaker = hit.transform.parent.parent.gameObject;
						GameObject newWaffleMix = Instantiate (waffleMix, waffleMaker.transform.position + new Vector3 (0f, -0.043f, -1.467f), Quaternion.Euler (-90f, 0f, -28.731f));
						Destroy (heldObject.transform.GetChild (0).gameObject);
						heldObject.tag = "Pickup";
						StartCoroutine (CookWaffle (waffleMaker, newWaffleMix));
						clickAble = clickCD;
					}
					else{
						ThrowHeldObject ();
						clickAble = clickCD;
					}
				} else if (hitTag == "Toaster" && heldObject != null && !toasting) {
					emptyToastSlot = false;
					toasterPosition = hit.transform.root.position;
					if (heldObject.tag == "Toastable") {
					
						hitColliders = Physics.OverlapSphere(toasterPosition + new Vector3 (0.4f, 0f, 0.03f), 0.1f);
						if (hitColliders.Length == 0) {
							toastRotation = hit.transform.rotation;
							emptyToastSlot = true;
							toastPoint = toasterPosition + new Vector3 (0.4f, 2f, 0.03f);
						}
						hitColliders = Physics.OverlapSphere(toasterPosition + new Vector3 (-0.4f, 0f, 0.03f), 0.1f);
						if (hitColliders.Length == 0) {
							toastRotation = hit.transform.rotation * Quaternion.Euler (Vector3.up * 180);
							emptyToastSlot = true;
							toastPoint = toasterPosition + new Vector3 (-0.4f, 2f, 0.03f);
						}
					}
					if (!emptyToastSlot) {
                        toasting = true;
                        StartCoroutine(Toast());
						clickAble = clickCD;
                    } else {
						heldObject.transform.parent = null;
						heldObject.layer = 0;
						heldObject.transform.position = toastPoint;
						heldObject.transform.rotation = toastRotation;
						heldObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
						Collider[] theColliders = heldObject.GetComponents<Collider> ();
						foreach (Collider c in theColliders) {
							c.enabled = true;
						}
						heldObject = null;
					}
					clickAble = clickCD;
                }
				if (heldTray == null && hitTag == "Tray") {
					heldTray = Instantiate (heldTrayPrefab, trayCamera.transform);
					heldTray.transform.localPosition = new Vector3(-0.528f,-0.252f, 0.342f);
					heldTray.transform.localRotation = Quaternion.Euler(0f, 20f, 0f);
					heldTray.transform.localScale = Vector3.one / 7;
					Destroy (hit.transform.gameObject);

					clickAble = clickCD;
				}
				if (heldObject == null && hitTag == "Folder" && clickAble <= 0f) {
					heldObject = hit.transform.root.gameObject;
					heldObject.transform.parent = trayCamera.transform;
					heldObject.transform.localRotation = Quaternion.Euler (0f, 180f, 0f);
					heldObject.transform.localPosition = new Vector3 (0f, 0f, 0.303f);
					Rigidbody rb=heldObject.GetComponent<Rigidbody>();
					rb.freezeRotation = true;
					rb.constraints = RigidbodyConstraints.FreezePosition;

					heldObject.layer = 9;
					heldObject.transform.GetChild (0).gameObject.layer = 9;
					heldObject.transform.GetChild (1).gameObject.layer = 9;
					heldObject.transform.GetChild (1).GetChild(0).gameObject.layer = 9;
					heldObject.transform.GetChild (2).gameObject.layer = 9;
					heldObject.transform.GetChild (2).GetChild (0).gameObject.layer = 9;

					/* Parent Object */
					Collider[] theColliders = heldObject.GetComponents<Collider> ();
					foreach (Collider c in theColliders) {
						c.enabled = false;
					}

					/* Child Objects */
					Collider[] theColliders2 = heldObject.GetComponentsInChildren<Collider> ();
					foreach (Collider c in theColliders2) {
						c.enabled = false;
					}

					clickAble = clickCD;
				}
				if (heldObject == null && (hitTag == "Pickup" || hitTag == "Wafflemix" || hitTag == "Cup" || hitTag == "Toastable" || hitTag == "Tub" || hitTag == "Knife")) {
					heldObject = hit.transform.gameObject;
					heldObject.transform.parent = trayCamera.transform;
					heldObject.transform.localRotation = Quaternion.identity;
					if (hitTag == "Knife")
						heldObject.transform.localRotation = Quaternion.Euler (-90f, 0f, 0f);
					if (heldObject.name.Substring(0,3) == "don")
						heldObject.transform.localRotation = Quaternion.Euler (-90f, 180f, 0f);
					heldObject.transform.localPosition = heldPosition;
					Rigidbody rb = heldObject.GetComponent<Rigidbody> ();
					if (rb == null) {
						rb = heldObject.AddComponent<Rigidbody> ();
					}
					rb.freezeRotation = true;
					rb.constraints = RigidbodyConstraints.FreezePosition;

					heldObject.layer = 8;

					/* Parent Object */
					Collider[] theColliders = heldObject.GetComponents<Collider> ();
					foreach (Collider c in theColliders) {
						c.enabled = false;
					}

					/* Child Objects */
					Collider[] theColliders2 = heldObject.GetComponentsInChildren<Collider> ();
					foreach (Collider c in theColliders2) {
						c.enabled = false;
					}

					if (heldObject.transform.childCount > 0) {
						heldObject.transform.GetChild (0).gameObject.layer = 8;
						if (heldObject.name == "tub_butter")
							heldObject.transform.GetChild (1).gameObject.layer = 8;
					}
					clickAble = clickCD;
				}
				if (hitTag == "Toaster" && clickAble <= 0f && !toasting) {
					toasting = true;
					StartCoroutine (Toast ());
					clickAble = clickCD;

				}
				if (hitTag == "JuiceButton" && clickAble <= 0f && !pouring) {
					hitJuiceParticle = hit.transform.parent.GetComponentInChildren<ParticleSystem> (); //get particle based on juicer
					em = hitJuiceParticle.emission;
					StartCoroutine (PourJuice ());
					clickAble = clickCD;
				}
				if (heldObject != null && clickAble <= 0f) {
					if (heldObject.tag == "Knife" && spreadObject != null) {
						if (spreadTarget.childCount == 0) {
							Instantiate (spreadObject, spreadTarget);
							if (spreadTarget != heldObject.transform)
								Destroy (heldObject.transform.GetChild (0).gameObject);
						}
					}
					clickAble = clickCD;
				}
			}

			if (heldTray != null && heldObject != null) {
				if (heldObject.tag == "Pickup" || heldObject.tag == "Toastable" || heldObject.tag == "Cup" || heldObject.tag == "Knife") {
					rTextObject.SetActive (true);
					rText.text = "Add to Tray";
				} else {
					rTextObject.SetActive (false);
				}
			}

			if (Input.GetButtonDown ("Place On Tray") && heldTray != null && heldObject != null) {
				if (heldObject.tag == "Pickup" || heldObject.tag == "Toastable" || heldObject.tag == "Cup" || heldObject.tag == "Knife") {
					heldObject.transform.parent = heldTray.transform;
					heldObject.transform.localRotation = Quaternion.identity;
					heldObject.transform.localPosition = new Vector3(Random.Range(-1f,1f), 6f, Random.Range(-2f,2f));
					if (heldObject.name.Substring (0, 3) == "pla" || heldObject.name.Substring (0, 3) == "Bow") {
						heldObject.transform.localPosition = new Vector3 (0f, 6f, 0f);
					}

					Rigidbody rb = heldObject.transform.GetComponent<Rigidbody> ();
					if (rb == null) {
						rb = heldObject.transform.gameObject.AddComponent<Rigidbody> ();
					}
					rb.constraints = RigidbodyConstraints.None;

					/* Parent Object */
					Collider[] theColliders = heldObject.GetComponents<Collider> ();
					foreach (Collider c in theColliders) {
						c.enabled = true;
					}

					/* Child Objects */
					Collider[] theColliders2 = heldObject.GetComponentsInChildren<Collider> ();
					foreach (Collider c in theColliders2) {
						c.enabled = true;
					}

					heldObject = null;
					clickAble = clickCD;
				}
			}

		}
	}

    IEnumerator CookWaffle(GameObject waffleMaker, GameObject waffleMix) {
        Animator anim = waffleMaker.transform.GetChild(0).GetChild(1).GetComponent<Animator>();
        anim.Play("waffle_close");
        yield return new WaitForSeconds(1.0f);
        Destroy(waffleMix);
        GameObject newWaffle =  Instantiate(cookedWaffle, waffleMaker.transform.position + new Vector3(0f, 0.112701f, -1.626478f), Quaternion.identity);
        yield return new WaitForSeconds(4);
        anim.Play("waffle_open");
        yield return new WaitForSeconds(0.75f);
        newWaffle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        newWaffle.tag = "Pickup";
        waffling = false;
    }

	IEnumerator JuiceFlag(){
		yield return new WaitForSeconds (1.9f);
	}

	IEnumerator PourJuice(){
		pouring = true;
		em.enabled = true;
		hitJuiceParticle.transform.GetComponent<AudioSource>().Play();
		  StartCoroutine(JuiceFlag()); 
        if (hitJuiceParticle.name.Substring(0, 3) == "App"){
			cupPosition = hitJuiceParticle.transform.parent.position + new Vector3(1f, -2f, 0f);
        }else if (hitJuiceParticle.gameObject.name.Substring(0, 3) == "Ora"){
            cupPosition = hitJuiceParticle.transform.parent.position + new Vector3(1f, -2f, 0f);
        }else{
            cupPosition = hitJuiceParticle.transform.parent.position + new Vector3(-0.524f, -0.300f, 0f);
        }
        GameObject oldCup = null;
        hitColliders = Physics.OverlapSphere(cupPosition, 0.1f);
        if (hitColliders.Length != 0)
        {
            oldCup = hitColliders[0].gameObject;
            juiceReplaceObject = null;
            if (oldCup.name.Substring(0, 3) == "jui")
            {
                if (hitJuiceParticle.name.Substring(0, 3) == "App")
                {
                    juiceReplaceObject = AppleGlass;
                }
                else if (hitJuiceParticle.name.Substring(0, 3) == "Ora")
                {
                    juiceReplaceObject = OrangeGlass;
                }
                else if (hitJuiceParticle.name.Substring(0, 3) == "Cof")
                {
                    juiceReplaceObject = CoffeeGlass;
                }
            }
            if (oldCup.name.Substring(0, 3) == "mug")
            {
                if (hitJuiceParticle.name.Substring(0, 3) == "App")
                {
                    juiceReplaceObject = AppleMug;
                }
                else if (hitJuiceParticle.name.Substring(0, 3) == "Ora")
                {
                    juiceReplaceObject = OrangeMug;
                }
                else if (hitJuiceParticle.name.Substring(0, 3) == "Cof")
                {
                    juiceReplaceObject = CoffeeMug;
                }
            }
        }
        else
        {
            juiceReplaceObject = null;
        }
        yield return new WaitForSeconds (2f);
		em.enabled = false;
        if (juiceReplaceObject != null)
        {
            Instantiate(juiceReplaceObject, oldCup.transform.position, oldCup.transform.rotation);
            Destroy(oldCup);
        }

		pouring = false;
	}

	IEnumerator Toast(){
		toasterPosition = toasterHandle.transform.parent.transform.position;
		float originalPosition = toasterHandle.transform.localPosition.y;
		while (toasterHandle.transform.localPosition.y > -0.76f) {
			toasterHandle.transform.localPosition -= new Vector3 (0f, 0.1f, 0f);
		}
		yield return new WaitForSeconds (5.0f);

		ToastObject (toasterPosition + new Vector3 (0.4f, 0f, 0.03f));
		ToastObject (toasterPosition + new Vector3 (-0.4f, 0f, 0.03f));
		yield return new WaitForSeconds (0.1f);

		while (toasterHandle.transform.localPosition.y < originalPosition) {
			toasterHandle.transform.localPosition += new Vector3 (0f, 0.1f, 0f);
		}
		toasting = false;
	}

	void ToastObject(Vector3 toastingPosition){
		Collider[] hitColliders2 = Physics.OverlapSphere (toastingPosition, 0.1f);
		foreach (Collider hitCollider in hitColliders2) {
			Vector3 colliderPosition = hitCollider.transform.position;
			Quaternion colliderRotation = hitCollider.transform.rotation;
			if (hitCollider.gameObject.name.Substring(0, 5) == "bread"){
				Destroy(hitCollider.gameObject);
				Instantiate (toastedBread, colliderPosition, colliderRotation);
			}
			if (hitCollider.gameObject.name.Substring(0, 5) == "bagel"){
				Destroy(hitCollider.gameObject);
				Instantiate (toastedBagel, colliderPosition, colliderRotation);
			}
		}
	}

	void ThrowHeldObject(){
		Quaternion oldRotation = heldObject.transform.localRotation;
		heldObject.transform.parent = Camera.main.transform;
		heldObject.transform.localPosition = inspectPosition;
		heldObject.transform.localRotation = oldRotation;

		heldObject.transform.parent = null;

		/* allow colliders again */
		heldObject.layer = 0;
		Rigidbody rb = heldObject.GetComponent<Rigidbody> ();
		if (rb == null) {
			rb = heldObject.AddComponent<Rigidbody> ();
		}
		rb.constraints = RigidbodyConstraints.None;

		/* Parent Object */
		Collider[] theColliders = heldObject.GetComponents<Collider> ();
		foreach (Collider b in theColliders) {
			b.enabled = true;
		}

		/* Child Objects */
		Collider[] theColliders2 = heldObject.GetComponentsInChildren<Collider> ();
		foreach (Collider b in theColliders2) {
			b.enabled = true;
		}

		if (heldObject.transform.childCount > 0) {
			heldObject.transform.GetChild (0).gameObject.layer = 0;
		}

		rb.AddForce (Camera.main.transform.forward * 10, ForceMode.Impulse);
		if (heldObject.tag == "Tub") {
			FreeChildren (heldObject);
		}

		heldObject = null;
	}

	void FreeChildren(GameObject parentObject){
		Transform[] childObjects = parentObject.transform.GetComponentsInChildren<Transform> (); //This works, but it changes layer of parent too. 
		foreach(Transform child in childObjects){
			child.gameObject.layer = 0;
			if(child.gameObject != parentObject && child.gameObject.tag != "Untagged" ) {
				child.parent = null;
				Rigidbody rb = child.GetComponent<Rigidbody> ();
				if (rb == null) {
					rb = child.gameObject.AddComponent<Rigidbody> ();
				}
				rb.constraints = RigidbodyConstraints.None;

				/* Parent Object */
				Collider[] theColliders = child.GetComponents<Collider> ();
				foreach (Collider b in theColliders) {
					b.enabled = true;
				}

				/* Child Objects */
				Collider[] theColliders2 = child.GetComponentsInChildren<Collider> ();
				foreach (Collider b in theColliders2) {
					b.enabled = true;
				}

				child.gameObject.layer = 0;
			}
		}
	}
		
	/* menu controls*/
	public void MouseSensitivity(float level)
	{
		mouseSensitivity = level;
	}
	public void resumeGame()
	{
		paused = false;
		PauseMenu.SetActive(false);
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
	}
	public void exitGame()
	{
		Application.Quit();
	}
}
