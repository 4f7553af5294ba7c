jsapi.alert("py from script.py")
